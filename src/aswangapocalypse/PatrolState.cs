/*
 * Drives a monster's patrol: ExecuteAI switches to ChaseState once the player is within 300 units,
 * and otherwise applies the current random move to the ship. Two coroutines on the monster run
 * beside it. One re-rolls the move every 3 to 7 seconds, and the other hands off to ShootState or
 * RunStateFacingPlayer every 10 to 19 seconds. OnEnterAI must run before ExecuteAI does anything.
 */
using UnityEngine;
using System.Collections;

namespace aswangapocalypse
{
	public class PatrolState:IAIState
	{
		private Transform player;
		private Transform parent;
		private MonsterView monster;

		private int move;

		private bool whileNotReady = true;

		public PatrolState ()
		{
		}

		public void Init ()
		{

		}

		private void Update ()
		{

		}
		
		public void OnEnterAI (Transform p, Transform target)
		{
			Debug.Log ("ENTER PATROL STATE: " + p.name);
			parent = p;
			monster = p.GetComponent<MonsterView> ();
			monster.enumState = AISTATE.PATROL;
			player = target;
			
			parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkAI());
			parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkMovement());
			// This is set after the coroutines start, and RethinkAI has already picked a move by
			// then, because a coroutine runs to its first yield at once.
			whileNotReady = false;
		}
		
		public void OnExitAI (Transform t, Transform target)
		{
			Debug.Log ("EXIT PATROL STATE: " + t.name);
		}

		public void ExecuteAI ()
		{
			if (whileNotReady) {			
				return;
			}

			if(player == null){
				player = GameObject.FindGameObjectWithTag("Player").transform;
				return;
			}
			

			if (Vector3.Distance (player.localPosition, parent.localPosition) < 300) {
				monster.ChangeAIState (new ChaseState ());
			} else {

				// Reaching the player bound forces a stop, and move stays 4 until the next
				// re-roll.
				if(monster.GetShipComponent().IsBoundPlayer()){
					move = 4;
				}

				switch(move){
				
				case 0:
					monster.GetShipComponent().MoveLeft();
					break;
					
				case 1:
					monster.GetShipComponent().MoveRight();
					break;
					
				case 2:
					monster.GetShipComponent().MoveUp();
					break;
					
				case 3:
					monster.GetShipComponent().MoveDown();
					break;
					
				case 4:
					monster.GetShipComponent().StopAtLocation();
					break;
				}
			}

		}
		
		private IEnumerator RethinkAI()
		{
			while(parent.gameObject.activeSelf && monster.aiState == this)
			{
				// The int overload excludes the maximum, giving 0 to 4, one value for each switch
				// case.
				move = UnityEngine.Random.Range(0,5);
				yield return new WaitForSeconds(UnityEngine.Random.Range(3.0f, 7.0f));
			}
		}
		
		private IEnumerator RethinkMovement()
		{
			while(parent.gameObject.activeSelf)
			{
				// With the int overload, the wait is 10 to 19 whole seconds.
				yield return new WaitForSeconds(UnityEngine.Random.Range(10, 20) );
				// Each pass hands over to shoot or run; the loop stops once the parent is inactive
				// or this state has been replaced.
				if (monster.aiState != this) yield break;
				int whoseTurn = UnityEngine.Random.Range(0,2);
				switch(whoseTurn)
				{
				case 0:
					monster.ChangeAIState(new ShootState());
					break;
					
				case 1:
					monster.ChangeAIState(new RunStateFacingPlayer());
					break;
				}
			}
		}
	}
}
