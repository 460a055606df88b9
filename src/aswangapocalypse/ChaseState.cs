using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace aswangapocalypse
{
    public class ChaseState : IAIState
    {

        Transform player;
        Transform parent;
        MonsterView m;
        int move;
        bool whileNotReady = true;

        public ChaseState()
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
			Debug.Log("ENTER CHASE STATE: "+p.name);
			parent = p;


			m= p.GetComponent<MonsterView> ();
			m.enumState=AISTATE.SHOOT;
			
			player = target;
		



			parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkMovement());
			whileNotReady = false;
		}

        public void OnExitAI(Transform t, Transform target)
        {
            Debug.Log("EXIT CHASE STATE: " + t.name);
        }

        public void ExecuteAI()
        {
			// OnEnterAI sets player, parent and m; until then ExecuteAI returns early rather than
			// dereference them.
			if (whileNotReady)
			{
				return;
			}
            // Farther than 300 units keep closing in; within that, hand over to ShootState.
            if (Vector3.Distance(player.localPosition, parent.localPosition) > 300)
            {
				m.GetShipComponent().FaceTarget(player);

				m.GetShipComponent().ChaseTarget(player);
            }

            else
            {
				m.ChangeAIState(new ShootState());

            }


        }

        IEnumerator RethinkMovement()
        {
            while (parent.gameObject.activeSelf)
            {
				// The integer overload excludes the maximum, so waits are 10 to 19 whole seconds.
				yield return new WaitForSeconds(Random.Range(10,20));
				// A state that has been replaced meanwhile stops here.
				if (m.aiState != this) yield break;
                // Yields 0 or 1, an even split between shooting and backing off.
                int x = Random.Range(0, 2);
                switch (x)
                {
                    case 0:
                        m.ChangeAIState(new ShootState());
                        break;
                    case 1:
						m.ChangeAIState(new RunStateFacingPlayer());
                    Debug.Log("A");
                        break;
                }


            }
        }

    }
}
