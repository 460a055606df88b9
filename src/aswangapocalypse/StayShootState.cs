/*
 * AI state for an enemy that neither moves nor turns and fires one bullet every 4 seconds scaled
 * by attackRateFactor. The wait flag, set by ExecuteAI and cleared by BulletCoolDown, keeps the
 * ticks between shots from firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
public class StayShootState : IAIState
{
    Transform parent;
    MonsterView monster;
    Ship myShip;
    bool wait;

    bool whileNotReady = true;

    public StayShootState() {
        
    }

    public void OnEnterAI(Transform p, Transform target)
    {
        Debug.Log("ENTER STAYSHOOT STATE: " + p.name);
        parent = p;
        monster = p.GetComponent<MonsterView>();
        myShip = p.GetComponent<Ship>();
        monster.enumState = AISTATE.RUN;
        whileNotReady = false;
    }

    public void OnExitAI(Transform t, Transform target)
    {
        Debug.Log("EXIT STAYSHOOT STATE: " + t.name);
    }

    public void ExecuteAI()
    {
        
        if (whileNotReady) return;

        if (wait) return;
        // A dead enemy stops firing but stays in this state.
        if (monster.enumState == AISTATE.DEAD) return;

        monster.ShootBullet();
        wait = true;
        parent.GetComponent<MonoBehaviour>().StartCoroutine(BulletCoolDown());
    }

    IEnumerator BulletCoolDown() {
        
        // With a factor of 2 the gap is 8 seconds.
        yield return new WaitForSeconds(4 * Utilities.attackRateFactor);
        wait = false;
    }
}//END CLASS NAME
}
