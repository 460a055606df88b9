// Stand-in for Unity's MonoBehaviour (engine stand-in): coroutines, and the hooks that the StrangeIoC
// replacement (same assembly) uses to follow a behaviour's life. Message methods (Awake, Start, Update, ...)
// are found by name by the Engine, not declared here.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		// Called right after the Awake step of this behaviour (whether or not its class declares Awake).
		internal virtual void EngineAfterAwake() { }
		// Called right after the Start step of this behaviour (whether or not its class declares Start).
		internal virtual void EngineAfterStart() { }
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
