/*
 * Calls KillMe on each BulletView that enters this 2D trigger.
 */
using UnityEngine;

namespace aswangapocalypse
{
	public class LaserCollider : MonoBehaviour 
	{
		void Start () 
		{
		
		}
	

		void Update () 
		{
		
		}

		void OnTriggerEnter2D( Collider2D col )
		{
			if ( col.GetComponent<BulletView>() != null )
			{
				col.GetComponent<BulletView>().KillMe();
			}
		}
	}
}
