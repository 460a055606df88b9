using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
/// <summary>
/// Turns toward the tagged player and fires every 4 × attackRateFactor seconds.
/// </summary>
public class StayShootStateFacingPlayer : IAIState
{
    Transform player;
    Transform parent;
    MonsterView m;
    bool wait;

    bool whileNotReady = true;

    Quaternion qrot = new Quaternion();

    public StayShootStateFacingPlayer() {
        
    }

    public void OnEnterAI(Transform p, Transform target)
    {
        Debug.Log("ENTER STAYSHOOT STATE: " + p.name);
        parent = p;
        m = p.GetComponent<MonsterView>();
        m.enumState = AISTATE.RUN;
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
        // The frame with the lookup does not rotate or fire; the throw on a missing tag applies
        // here too.
        if(player == null) {
            player = GameObject.FindGameObjectWithTag("Player").transform;
            return;
        }
            
        qrot = Quaternion.FromToRotation(m.transform.up, player.transform.position - m.transform.position) * m.transform.rotation;
        
        qrot.x = m.transform.rotation.x;
        qrot.y = m.transform.rotation.y;
        m.transform.rotation = qrot;

        if (wait) return;
        // The DEAD check comes after the rotation, so a dead enemy can still turn.
        if (m.enumState == AISTATE.DEAD) return;

        m.ShootBullet();
        wait = true;
        parent.GetComponent<MonoBehaviour>().StartCoroutine(BulletCoolDown());
    }

    IEnumerator BulletCoolDown() {
        
        yield return new WaitForSeconds(4 * Utilities.attackRateFactor);
        wait = false;
    }
}//END CLASS NAME
}
