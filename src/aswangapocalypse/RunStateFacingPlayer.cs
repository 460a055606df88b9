/*
 * AI state that keeps an enemy turned toward the player while it drifts or hands off to another
 * state. OnEnterAI caches the components, starts two coroutines on the enemy and clears
 * whileNotReady. ExecuteAI, run each tick, then acts on move. RethinkAI rerolls move among the
 * five movement codes every 3 to 7 seconds while this state is current. RethinkMovement may switch
 * to ShootState every 10 to 20 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using aswangapocalypse;

namespace aswangapocalypse {
public class RunStateFacingPlayer : IAIState
{
    private Transform player;
    private Transform parent;
    private MonsterView monster;
    int move;    

    private bool whileNotReady = true;
    Quaternion qrot = new Quaternion();
    
	public void OnEnterAI(Transform p, Transform target)
	{
        Debug.Log("ENTER RUN STATE: " + p.name);
		
        parent = p;
		monster = p.GetComponent<MonsterView>();
		monster.enumState = AISTATE.RUN;
		player = target;
        // Both coroutines run on the enemy's own MonoBehaviour; they end once this state is
        // replaced or the object is deactivated.
        parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkAI());
        parent.GetComponent<MonoBehaviour>().StartCoroutine(RethinkMovement());
		whileNotReady = false;
	}

	public void OnExitAI(Transform t, Transform target)
	{

        Debug.Log("EXIT RUN STATE: " + t.name);
    
    }

    public void ExecuteAI()
	{
        if (whileNotReady) return;
        // While the ship is bound to the player, move is rerolled over 0 to 7 every tick, so codes
        // 5 to 7 can change state. Otherwise only RethinkAI sets it, and only to 0 to 4.
        if (monster.GetShipComponent().IsBoundPlayer()) {
            move = Random.Range(0, 8);
        }

        if(player == null) {
            
            player = GameObject.FindGameObjectWithTag("Player").transform;

            return;
        }
            
        qrot = Quaternion.FromToRotation(monster.transform.up, player.transform.position - monster.transform.position) * monster.transform.rotation;
        
        // Only z and w are taken from the computed turn, and x and y keep their old values, so an
        // enemy with no x or y tilt turns about the z axis.
        qrot.x = monster.transform.rotation.x;
        qrot.y = monster.transform.rotation.y;
        monster.transform.rotation = qrot;

        switch (move)
		{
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

	IEnumerator RethinkAI() {
		while(parent.gameObject.activeSelf && monster.aiState == this) {
			move = Random.Range(0, 5);
			yield return new WaitForSeconds(Random.Range(3f,7f));
		}
	}

	IEnumerator RethinkMovement() {
		while(parent.gameObject.activeSelf) {
                yield return new WaitForSeconds(Random.Range(10, 20));
			// If the state was changed elsewhere during the wait, the loop ends here before it can
			// switch to ShootState.
			if (monster.aiState != this) yield break;
		
			var whoseTurn = Random.Range(0, 2);

			switch(whoseTurn) {
				case 0:
						monster.ChangeAIState(new ShootState());
					break;
				case 1:
					break;	
			}
		}
	}
}//END CLASS NAME
}
