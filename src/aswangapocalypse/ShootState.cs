/*
 * One-shot AI state: on its first ready tick ExecuteAI fires a single bullet and hands the enemy
 * back to RunStateFacingPlayer.
 */
using UnityEngine;
using aswangapocalypse;

namespace aswangapocalypse {
public class ShootState : IAIState
{
    Transform parent;
    MonsterView monster;
    bool whileNotReady = true;

    public ShootState() {
    }
    public void Init() {
        
    }

    void Update() {
        
    }

	public void OnEnterAI(Transform p, Transform target)
	{
        Debug.Log("ENTER SHOOT STATE: " + p.name);
        parent = p;
		monster = p.GetComponent<MonsterView>();
		monster.enumState = AISTATE.SHOOT;
        whileNotReady = false;
        
	}

	public void OnExitAI(Transform t, Transform target)
	{

        Debug.Log("EXIT SHOOT STATE: " + t.name);
    
    }

    public void ExecuteAI()
	{
        Debug.Log("ShootState");
        if (whileNotReady) return;
        // Setting the flag again before firing keeps any later tick on this object from shooting a
        // second time.
        whileNotReady = true;
        monster.ShootBullet();
        Debug.Log("D");
        monster.ChangeAIState(new RunStateFacingPlayer());
	}

}//END CLASS NAME
}
