/*
 * AI state that only logs on entry and exit. ExecuteAI is empty, so a monster in this state
 * performs no AI action each tick.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public class DeadState : IAIState
    {

        Transform player;
        Transform parent;
        MonsterView monster;

        public DeadState()
        {

        }

        public void Init()
        {

        }

        void Update()
        {

        }

		public void OnEnterAI(Transform p, Transform target)
		{
			// Unlike the exit log, this message does not include the transform's name.
			Debug.Log("ENTER DEAD STATE: ");
		}

        public void OnExitAI(Transform t, Transform target)
        {
            Debug.Log("EXIT DEAD STATE: " + t.name);
        }

        public void ExecuteAI()
        {

        }
    }
}
