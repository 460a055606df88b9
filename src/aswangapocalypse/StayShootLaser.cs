/*
 * AI state in which a stationary enemy aims at the player, fires a laser, then waits. After each
 * shot the enemy stops turning for 5 seconds scaled by attackRateFactor. It then aims again but
 * does not fire for 4 more scaled seconds, so with a factor of 1 shots come at least 9 seconds
 * apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
public class StayShootLaser : IAIState
{
    Transform player;
    Transform parent;
    MonsterView monster;
    Ship myShip;
    bool wait, waitToRotate;

    bool whileNotReady = true;

    Quaternion qrot = new Quaternion();

    public StayShootLaser() {
        
    }

    public void OnEnterAI(Transform p, Transform target)
    {
        Debug.Log("ENTER STAYSHOOT SPREAD STATE: " + p.name);
        parent = p;
        monster = p.GetComponent<MonsterView>();
        myShip = p.GetComponent<Ship>();
        monster.enumState = AISTATE.RUN;
        player = target;
        whileNotReady = false;
    }

    public void OnExitAI(Transform t, Transform target)
    {
        Debug.Log("EXIT STAYSHOOT SPREAD STATE: " + t.name);
    }

    public void ExecuteAI()
    {
        if (whileNotReady) return;
        if (waitToRotate) return;
        
            
        // player is the target passed to OnEnterAI and is not looked up again here.
        qrot = Quaternion.FromToRotation(monster.transform.up, player.transform.position - monster.transform.position) * monster.transform.rotation;
        
        qrot.x = monster.transform.rotation.x;
        qrot.y = monster.transform.rotation.y;
        monster.transform.rotation = qrot;

        if (wait) return;
        if (monster.enumState == AISTATE.DEAD) return;
        Debug.Log ("SHOOTING SPREAD BULLET");
        myShip.InitializeLaser();
        monster.ShootBullet();
        // Both flags block the next shot until BulletCoolDown clears them, and waitToRotate also
        // freezes the facing during the first pause.
        waitToRotate = true;
        wait = true;

        parent.GetComponent<MonoBehaviour>().StartCoroutine(BulletCoolDown());
    }

    IEnumerator BulletCoolDown() {
        yield return new WaitForSeconds(5 * Utilities.attackRateFactor);
        waitToRotate = false;
        yield return new WaitForSeconds(4f * Utilities.attackRateFactor);
        wait = false;
    }
}//END CLASS NAME
}
