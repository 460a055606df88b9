using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
/// <summary>
/// Like SetPositionState, but turns toward the player while moving and uses the facing-player
/// states on arrival.
/// </summary>
public class SetPositionStateFacingPlayer : IAIState
{
    Transform player;
    Transform parent;
    MonsterView m;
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
        m = p.GetComponent<MonsterView>();
        myShip = p.GetComponent<Ship>();
        m.enumState = AISTATE.RUN;
        player = target;
        whileNotReady = false;
        m.GetComponent<MonoBehaviour>().StartCoroutine(RandomShoot());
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
            
        // Facing is applied before the arrival check, so the enemy turns on every frame it moves.
        qrot = Quaternion.FromToRotation(m.transform.up, player.transform.position - m.transform.position) * m.transform.rotation;
        
        qrot.x = m.transform.rotation.x;
        qrot.y = m.transform.rotation.y;
        m.transform.rotation = qrot;

        
		if(Vector3.Distance(parent.localPosition, targetPos) > 40f) {
			parent.localPosition = Vector3.MoveTowards(parent.localPosition, targetPos, myShip.speed * 50f * Time.deltaTime);
		} else {
			m.ActivatePlayerBound();
			// CACTUS, ROAMING_SHOOT and STEADY_SHOOT all end in the same facing stay-shoot state.
			switch(m.monsterType) {
				case MONSTER_TYPE.CACTUS:
					m.ChangeAIState(new StayShootStateFacingPlayer());
					break;
				case MONSTER_TYPE.ROAMING_SHOOT:
					m.ChangeAIState(new StayShootStateFacingPlayer());
					break;
				case MONSTER_TYPE.STEADY_SHOOT:
					m.ChangeAIState(new StayShootStateFacingPlayer());
					break;
				case MONSTER_TYPE.SPREAD_SHOOT:
					m.ChangeAIState(new StayShootSpread());
					break;
				case MONSTER_TYPE.RICHARD:
					m.ChangeAIState(new StayShootSpread());
					break;
				case MONSTER_TYPE.LASER_SHOOT:
					m.ChangeAIState(new StayShootLaser());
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
