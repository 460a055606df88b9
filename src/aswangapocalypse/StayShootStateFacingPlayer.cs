/*
 * AI state like the stationary shooter, but turned toward the player every tick, firing once every
 * 4 seconds scaled by attackRateFactor. A missing player is looked up by its Player tag, and that
 * tick does nothing else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
public class StayShootStateFacingPlayer : IAIState
{
    Transform player;
    Transform parent;
    MonsterView monster;
    bool wait;

    bool whileNotReady = true;

    Quaternion qrot = new Quaternion();

    public StayShootStateFacingPlayer() {
        
    }

    public void OnEnterAI(Transform p, Transform target)
    {
        Debug.Log("ENTER STAYSHOOT STATE: " + p.name);
        parent = p;
        monster = p.GetComponent<MonsterView>();
        monster.enumState = AISTATE.RUN;
        player = target;
        whileNotReady = false;
    }

    public void OnExitAI(Transform t, Transform target)
    {
        Debug.Log("EXIT STAYSHOOT STATE: " + t.name);
    }

    public void ExecuteAI()
    {
        
        if (whileNotReady) return;
        if(player == null) {
            player = GameObject.FindGameObjectWithTag("Player").transform;
            return;
        }
            
        qrot = Quaternion.FromToRotation(monster.transform.up, player.transform.position - monster.transform.position) * monster.transform.rotation;
        
        // Only z and w are taken from the computed turn, so the enemy's old x and y components
        // stay as they were.
        qrot.x = monster.transform.rotation.x;
        qrot.y = monster.transform.rotation.y;
        monster.transform.rotation = qrot;

        if (wait) return;
        // Aiming happens before these checks, so a cooling or dead enemy still tracks the player.
        if (monster.enumState == AISTATE.DEAD) return;

        monster.ShootBullet();
        wait = true;
        parent.GetComponent<MonoBehaviour>().StartCoroutine(BulletCoolDown());
    }

    IEnumerator BulletCoolDown() {
        
        yield return new WaitForSeconds(4 * Utilities.attackRateFactor);
        wait = false;
    }
}//END CLASS NAME
}
