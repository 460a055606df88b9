/*
 * Runs a monster's flight: ExecuteAI applies a move that a coroutine re-rolls to 0–4 every 3 to 7
 * seconds, without looking at the player's position. While the ship is at the player bound, move
 * is re-rolled to 0–7 every frame. Cases 5–7, which hand off to other states, can happen only
 * then.
 */
using UnityEngine;
using System.Collections;

namespace aswangapocalypse{
	
	public class RunState:IAIState
	{
		private Transform parent;
		private MonsterView monster;
		
		private int move;
		
		private bool whileNotReady = true;
		
		public RunState ()
		{
			
		}
		
		public void OnEnterAI (Transform p, Transform target)
		{
			Debug.Log ("ENTER RUN STATE: " + p.name);
			parent = p;
			monster = p.GetComponent<MonsterView> ();
			monster.enumState = AISTATE.RUN;
			
			// RethinkAI sets move before whileNotReady is cleared, because a coroutine runs to its
			// first yield at once.
			parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkAI());
			parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkMovement());
			whileNotReady = false;
		}
		
		public void OnExitAI (Transform t, Transform target)
		{
			Debug.Log ("EXIT RUN STATE: " + t.name);
		}
		
		public void ExecuteAI ()
		{
			if (whileNotReady) {			
				return;
			}
			
			if(monster.GetShipComponent().IsBoundPlayer()){
				// At the bound, 3 of the 8 outcomes leave this state each frame, and 1 of 8 stops
				// the ship.
				move = UnityEngine.Random.Range(0,8);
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
			
			case 5:
				monster.ChangeAIState(new ShootState());
			break;
				
			case 6:
				monster.ChangeAIState(new SetPositionStateFacingPlayer());
			break;
				
			case 7:
				monster.ChangeAIState(new PatrolStateFacingPlayer());
			break;
			}
		}
		
		private IEnumerator RethinkAI()
		{
			while(parent.gameObject.activeSelf && monster.aiState == this)
			{
				move = UnityEngine.Random.Range(0,5);
				yield return new WaitForSeconds(UnityEngine.Random.Range(3.0f, 7.0f));
			}
		}
		
		private IEnumerator RethinkMovement()
		{
			while(parent.gameObject.activeSelf)
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(10, 20) );
				// A state that has been replaced meanwhile stops here.
				if (monster.aiState != this) yield break;
				// Only 0 has a case, so half the time nothing changes and the loop waits again.
				int whoseTurn = UnityEngine.Random.Range(0,2);
				switch(whoseTurn)
				{
				case 0:
					monster.ChangeAIState(new ShootState());
					break;
				
				}
			}
		}
	}
}
