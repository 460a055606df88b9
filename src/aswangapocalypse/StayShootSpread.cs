/*
 * AI state for a stationary enemy that turns toward the player every tick and fires once every 5
 * seconds scaled by attackRateFactor. If no target was given, the player is found by the object
 * name Player(Clone), and that tick neither turns nor fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
public class StayShootSpread : IAIState
{
    Transform player;
    Transform parent;
    MonsterView monster;
    bool wait;

    bool whileNotReady = true;

    Quaternion qrot = new Quaternion();

    public StayShootSpread() {
        
    }

    public void OnEnterAI(Transform p, Transform target)
    {
        Debug.Log("ENTER STAYSHOOT SPREAD STATE: " + p.name);
        parent = p;
        monster = p.GetComponent<MonsterView>();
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
        if(player == null) {
            // If no object has that name, Find returns null and reading .transform throws.
            player = GameObject.Find("Player(Clone)").transform;
            return;
        }
            
        qrot = Quaternion.FromToRotation(monster.transform.up, player.transform.position - monster.transform.position) * monster.transform.rotation;
        
        qrot.x = monster.transform.rotation.x;
        qrot.y = monster.transform.rotation.y;
        monster.transform.rotation = qrot;

        // Aiming runs before the wait check, so the enemy keeps tracking the player during
        // cooldown. With a factor of 0.5 it fires every 2.5 seconds.
        if (wait) return;
        if (monster.enumState == AISTATE.DEAD) return;
        Debug.Log ("SHOOTING SPREAD BULLET");
        monster.ShootBullet();
        wait = true;

        parent.GetComponent<MonoBehaviour>().StartCoroutine(BulletCoolDown());
    }

    IEnumerator BulletCoolDown() {
        
        yield return new WaitForSeconds(5 * Utilities.attackRateFactor);
        wait = false;
    }
}//END CLASS NAME
}
