/*
 * Animation-event handlers: one turns off the Animator's "showAnimation" flag after a clip, and
 * the other freezes game time by setting timeScale to zero.
 */
using UnityEngine;

public class AchievementAnimatorScript : MonoBehaviour {

	public AchievementAnimatorScript () {}

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OnFinishAnimation()
    {
        GetComponent<Animator>().SetBool("showAnimation", false);
    }

	public void OnFinishAnimationBitCoin () {
        Time.timeScale = 0;
    }
}
