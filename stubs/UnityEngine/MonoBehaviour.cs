// Stand-in for Unity's MonoBehaviour (engine stand-in): coroutines, and the hook that the StrangeIoC
// replacement (same assembly) uses to see a behaviour destroyed. Message methods (Awake, Start, Update, ...)
// are found by name by the Engine, not declared here.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		// Called right after the OnDestroy step when the behaviour is really destroyed.
		internal virtual void EngineAfterDestroy() { }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Engine.CallForRoutine(this, methodName);
			if (routine == null)
				return null;
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}
	}
}
