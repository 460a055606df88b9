// Stand-in for Unity's UnityEngine.EventSystems namespace (engine stand-in): the code only imports it (a namespace
// needs a type to be importable from another assembly).
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
}
