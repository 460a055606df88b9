/*
 * Destroys its own GameObject once time seconds have passed since Start, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class ExplosionDestroyer : MonoBehaviour 
{
	public float time;


	void Start () 
	{
		StartCoroutine( DestroySelf() );
	}

	void Update () 
	{
	
	}

	public IEnumerator DestroySelf()
	{
		yield return new WaitForSeconds( time );
		Destroy( this.gameObject );
	}

	
}
