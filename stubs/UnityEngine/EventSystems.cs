// Stand-in for Unity's UnityEngine.EventSystems namespace (engine stand-in): the code only imports it.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
}
