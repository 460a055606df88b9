/*
 * Randomly toggles the Animator's "playAnim2" flag every one to three seconds while the GameObject
 * is active.
 */
using UnityEngine;
using System.Collections;

public class ShopAnimationController : MonoBehaviour {

	Animator anim;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator> ();

		StartCoroutine (PlayAnim ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	IEnumerator PlayAnim()
	{
		while (gameObject.activeSelf ) {
			
			// Random.Range(0, 100) returns 0–99, so only 51–99 set the flag: 49 chances in 100.
			if (Random.Range (0, 100) > 50) {
				anim.SetBool ("playAnim2", true);
			} else {
				anim.SetBool ("playAnim2", false);
			}

			yield return new WaitForSeconds(Random.Range(1f,3f));
		
		}
	
	}

}
