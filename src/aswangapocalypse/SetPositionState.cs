/*
 * AI state that flies an enemy to a random point on screen, then hands it to a firing or patrol
 * state chosen by its monster type. ExecuteAI picks the point on its first tick, steps toward it
 * each tick, and switches once the enemy is within 40 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
public class SetPositionState : IAIState
{
    Transform player;
    Transform parent;
    MonsterView monster;
    Ship myShip;
    int move;    

    bool computeOnce;
    Vector3 targetPos; 
    bool whileNotReady = true;

    public void OnEnterAI(Transform p, Transform target)
    {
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

        // The boundary rect is read as x to y for the horizontal range and z to w for the vertical
        // one, and the target's z is fixed at 1.
        targetPos = new Vector3(Random.Range(pos.x, pos.y), Random.Range(pos.z, pos.w), 1);
    }

    public void OnExitAI(Transform t, Transform target)
    {
        Debug.Log("EXIT SETPOSITION STATE: " + t.name);
    }

    public void ExecuteAI()
    {
        if(!computeOnce) {
            ComputeTargetPos();
            computeOnce = true;
        }
        if (whileNotReady) return;
        
		if(Vector3.Distance(parent.localPosition, targetPos) > 40f) {
			// The step is speed times 50 per second. With speed 2 at 60 frames a second, each
			// frame moves about 1.67 units.
			parent.localPosition = Vector3.MoveTowards(parent.localPosition, targetPos, myShip.speed * 50f * Time.deltaTime);
		} else {
            monster.ActivatePlayerBound();
			// A type not listed here leaves this state in place, so the next tick calls
			// ActivatePlayerBound again.
			switch(monster.monsterType) {
				case MONSTER_TYPE.ROAMING_SHOOT:
					monster.ChangeAIState(new PatrolState());
					break;
				case MONSTER_TYPE.CACTUS:
					monster.ChangeAIState(new PatrolState());
					break;
				case MONSTER_TYPE.STEADY_SHOOT:
					monster.ChangeAIState(new StayShootState());
					break;
				case MONSTER_TYPE.SPREAD_SHOOT:
					monster.ChangeAIState(new StayShootSpread());
					break;
				case MONSTER_TYPE.LASER_SHOOT:
					monster.ChangeAIState(new StayShootLaser());
					break;
			}
		}
    }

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
