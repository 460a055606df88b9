/*
 * Destroys the assigned parent GameObject when DestroyAfterAnimation is called.
 */
using UnityEngine;

public class AnimatorOnEndDestroyer : MonoBehaviour 
{
	public GameObject parent;

	void Start () 
	{
	
	}
	

	void Update () 
	{
	
	}

	public  void DestroyAfterAnimation()
	{
		Destroy( parent.gameObject );
	}
}
