/*
 * AI state that drives a monster toward its target and hands control to other states. OnEnterAI
 * stores the monster's transform, its MonsterView and the target, then starts a coroutine.
 * ExecuteAI does nothing until OnEnterAI has run. After that, each tick it chases while far away
 * and switches to ShootState when close. Separately, the coroutine randomly swaps in a shoot or
 * run state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace aswangapocalypse
{
    public class ChaseState : IAIState
    {

        Transform player;
        Transform parent;
        MonsterView monster;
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


			monster= p.GetComponent<MonsterView> ();
			monster.enumState=AISTATE.SHOOT;
			
			player = target;
		



			// The coroutine is hosted on the parent's MonoBehaviour. It loops while the parent
			// GameObject is active and stops once this state is no longer the monster's current
			// one.
			parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkMovement());
			whileNotReady = false;
		}

        public void OnExitAI(Transform t, Transform target)
        {
            Debug.Log("EXIT CHASE STATE: " + t.name);
        }

        public void ExecuteAI()
        {
			// OnEnterAI sets player, parent and monster; until then ExecuteAI returns early rather than
			// dereference them.
			if (whileNotReady)
			{
				return;
			}
            // When the target is more than 300 units away in local coordinates, the ship turns
            // toward it and closes in. At 300 units or less, ShootState takes over.
            if (Vector3.Distance(player.localPosition, parent.localPosition) > 300)
            {
				monster.GetShipComponent().FaceTarget(player);

				monster.GetShipComponent().ChaseTarget(player);
            }

            else
            {
				monster.ChangeAIState(new ShootState());

            }


        }

        IEnumerator RethinkMovement()
        {
            while (parent.gameObject.activeSelf)
            {
				// With integer arguments the upper bound is excluded, so each wait lasts 10 to 19
				// whole seconds.
				yield return new WaitForSeconds(Random.Range(10,20));
				// A state that has been replaced meanwhile stops here.
				if (monster.aiState != this) yield break;
                // This yields 0 or 1, so each of the two transitions is equally likely.
                int x = Random.Range(0, 2);
                switch (x)
                {
                    case 0:
                        monster.ChangeAIState(new ShootState());
                        break;
                    case 1:
						monster.ChangeAIState(new RunStateFacingPlayer());
                    Debug.Log("A");
                        break;
                }


            }
        }

    }
}
