/// <summary>
/// Marks the LANRITOR plug-in components.
/// </summary>
public interface ILPIPlugin
{
}
