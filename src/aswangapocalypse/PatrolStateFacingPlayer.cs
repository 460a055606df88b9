/*
 * Runs the same patrol as PatrolState, with the monster also turned toward the player on every
 * ready frame, before the chase check. ExecuteAI switches to ChaseState within 300 units and
 * otherwise applies a move that is re-rolled every 3 to 7 seconds. A second coroutine hands off to
 * ShootState or RunStateFacingPlayer every 10 to 19 seconds.
 */
using UnityEngine;
using System.Collections;

namespace aswangapocalypse{
	
	public class PatrolStateFacingPlayer:IAIState
	{
		private Transform player;
		private Transform parent;
		private MonsterView monster;

		private int move;
		
		private bool whileNotReady = true;

		private Quaternion qrot = new Quaternion();
		
		public PatrolStateFacingPlayer ()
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
			
			// Both coroutines run on the parent's first MonoBehaviour and end themselves when the
			// parent goes inactive or this state is no longer monster.aiState.
			parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkAI());
			parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkMovement());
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
				// The found player is first used on the next call.
				player = GameObject.FindGameObjectWithTag("Player").transform;
				return;
			}
			
			// This is the rotation that swings the monster's up axis onto the direction to the
			// player, applied on top of its current rotation.
			qrot = Quaternion.FromToRotation(monster.transform.up, 
			                                 player.transform.position - monster.transform.position) *
				monster.transform.rotation;
			// The x and y quaternion components are copied back from the current rotation, so only
			// z and w come from the aim.
			qrot.x = monster.transform.rotation.x;
			qrot.y = monster.transform.rotation.y;
			monster.transform.rotation = qrot;

			if (Vector3.Distance (player.localPosition, parent.localPosition) < 300) {
				monster.ChangeAIState (new ChaseState ());
			} else {
			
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
