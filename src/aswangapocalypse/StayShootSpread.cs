using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
/// <summary>
/// Tracks the player every frame and fires once per 5-second cooldown, scaled by attackRateFactor.
/// </summary>
public class StayShootSpread : IAIState
{
    Transform player;
    Transform parent;
    MonsterView m;
    bool wait;

    bool whileNotReady = true;

    Quaternion qrot = new Quaternion();

    public StayShootSpread() {
        
    }

    public void OnEnterAI(Transform p, Transform target)
    {
        Debug.Log("ENTER STAYSHOOT SPREAD STATE: " + p.name);
        parent = p;
        m = p.GetComponent<MonsterView>();
        m.enumState = AISTATE.RUN;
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
            // The player is found by object name, not by tag as in the other states, so renaming
            // the prefab instance breaks the lookup.
            player = GameObject.Find("Player(Clone)").transform;
            return;
        }
            
        qrot = Quaternion.FromToRotation(m.transform.up, player.transform.position - m.transform.position) * m.transform.rotation;
        
        qrot.x = m.transform.rotation.x;
        qrot.y = m.transform.rotation.y;
        m.transform.rotation = qrot;

        if (wait) return;
        // A dead enemy keeps turning but stops firing.
        if (m.enumState == AISTATE.DEAD) return;
        Debug.Log ("SHOOTING SPREAD BULLET");
        m.ShootBullet();
        wait = true;

        parent.GetComponent<MonoBehaviour>().StartCoroutine(BulletCoolDown());
    }

    IEnumerator BulletCoolDown() {
        
        yield return new WaitForSeconds(5 * Utilities.attackRateFactor);
        wait = false;
    }
}//END CLASS NAME
}
