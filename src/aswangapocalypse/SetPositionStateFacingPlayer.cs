/*
 * Variant of the move-to-random-point state that also turns the enemy toward the player each tick
 * before stepping. On its first tick ExecuteAI picks a target inside the screen boundary rect.
 * Once within 40 units it enables the player bound and chooses the next state by monster type.
 * CACTUS, ROAMING_SHOOT and STEADY_SHOOT go to StayShootStateFacingPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
public class SetPositionStateFacingPlayer : IAIState
{
    Transform player;
    Transform parent;
    MonsterView monster;
    Ship myShip;
    int move;    

    bool computeOnce;
    Vector3 targetPos; 
    

    bool whileNotReady = true;
    Quaternion qrot = new Quaternion();

    public void OnEnterAI(Transform p, Transform target)
    {
        Debug.Log("ENTER SETPOSITION STATE: " + p.name);
        parent = p;
        monster = p.GetComponent<MonsterView>();
        myShip = p.GetComponent<Ship>();
        monster.enumState = AISTATE.RUN;
        player = target;
        whileNotReady = false;
        monster.GetComponent<MonoBehaviour>().StartCoroutine(RandomShoot());
    }


    void ComputeTargetPos() {
        
        var pos = Utilities.GetBoundaryRectInsideScreen(Utilities.enemyWidth);

        targetPos = new Vector3(Random.Range(pos.x, pos.y), Random.Range(pos.z, pos.w), 1);
    }

    public void OnExitAI(Transform t, Transform target)
    {
        Debug.Log("EXIT SETPOSITION STATE: " + t.name);
    }

    public void ExecuteAI()
    {
        // The target is chosen even before the whileNotReady check, so it is fixed on the first
        // tick and is not recomputed in this state.
        if(!computeOnce) {
            ComputeTargetPos();
            computeOnce = true;
        }
        if (whileNotReady) return;

        // The player is looked up by its "Player" tag and the frame is skipped; if no object has
        // that tag, the .transform access throws.
        if(player == null) {
            
            player = GameObject.FindGameObjectWithTag("Player").transform;

            return;
        }
            
        qrot = Quaternion.FromToRotation(monster.transform.up, player.transform.position - monster.transform.position) * monster.transform.rotation;
        
        // As in the other facing states, only z and w come from the new turn, and the enemy keeps
        // its existing x and y components.
        qrot.x = monster.transform.rotation.x;
        qrot.y = monster.transform.rotation.y;
        monster.transform.rotation = qrot;

        
		// Arrival counts at 40 units rather than at the exact point, so the hand-off comes as soon
		// as the enemy is close.
		if(Vector3.Distance(parent.localPosition, targetPos) > 40f) {
			parent.localPosition = Vector3.MoveTowards(parent.localPosition, targetPos, myShip.speed * 50f * Time.deltaTime);
		} else {
			monster.ActivatePlayerBound();
			switch(monster.monsterType) {
				case MONSTER_TYPE.CACTUS:
					monster.ChangeAIState(new StayShootStateFacingPlayer());
					break;
				case MONSTER_TYPE.ROAMING_SHOOT:
					monster.ChangeAIState(new StayShootStateFacingPlayer());
					break;
				case MONSTER_TYPE.STEADY_SHOOT:
					monster.ChangeAIState(new StayShootStateFacingPlayer());
					break;
				case MONSTER_TYPE.SPREAD_SHOOT:
					monster.ChangeAIState(new StayShootSpread());
					break;
				case MONSTER_TYPE.RICHARD:
					monster.ChangeAIState(new StayShootSpread());
					break;
				case MONSTER_TYPE.LASER_SHOOT:
					monster.ChangeAIState(new StayShootLaser());
					break;
			}
		}
    }
    /// <summary>
    /// Waits one second, then rolls every 0.5 to 1 second until a roll above 50 comes up, and ends.
    /// It fires nothing itself.
    /// </summary>
    IEnumerator RandomShoot() {
        yield return new WaitForSeconds(1);
        var shootOnce = false;
        while (!shootOnce) {
            if (Random.Range(0,100) > 50) {
                shootOnce = true;
            }
            yield return new WaitForSeconds(Random.Range(0.5f, 1f));
        }      
    }

}//END CLASS NAME
}
