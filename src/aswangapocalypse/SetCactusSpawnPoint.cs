/*
 * AI state that pins an enemy to its cactus spawn point and fires at random. ExecuteAI does
 * nothing, so all behaviour comes from the two coroutines OnEnterAI starts on the enemy.
 * SetPlaceSafe holds the position and facing for about three seconds of frame time. RandomShoot
 * fires from one second after entry onward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace aswangapocalypse {
public class SetCactusSpawnPoint : IAIState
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
        monster.GetComponent<MonoBehaviour>().StartCoroutine(SetPlaceSafe());
    }

    IEnumerator SetPlaceSafe() {
        float lifetime = 0;
        while (lifetime < 3) {
            // Position and rotation are rewritten every frame, not once, so for these three
            // seconds they override any other movement of the enemy. cactusDirection indexes
            // cactusSpawn by its enum value.
            monster.transform.localPosition = monster.cactusSpawn[(int)monster.cactusDirection];

            switch (monster.cactusDirection) {
                case CACTUS_DIRECTION.LEFT:
                    monster.transform.localRotation = Quaternion.Euler(new Vector3(0,0,90));
                    break;
                case CACTUS_DIRECTION.RIGHT:
                    monster.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-90));
                    break;
                case CACTUS_DIRECTION.UP:
                    monster.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
                    break;
                case CACTUS_DIRECTION.DOWN:
                    monster.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
                    break;
            }
            lifetime+= Time.deltaTime;
            yield return null;
        }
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
        
    }

    IEnumerator RandomShoot() {
        yield return new WaitForSeconds(1);
        var shootOnce = false;
        while (!shootOnce) {
            // Random.Range with ints excludes 100, so values 51 to 99 pass: 49 chances in 100 per
            // roll.
            if (Random.Range(0,100) > 50) {
                 monster.ShootBullet();
            }
            
             // shootOnce is not set in this loop, so it keeps rolling every 1 to 3 seconds until
             // the coroutine is stopped.
             yield return new WaitForSeconds(Random.Range(1f,3f));
        }      
    }
}//END CLASS NAME
}
