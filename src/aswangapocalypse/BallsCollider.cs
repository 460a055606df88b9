/*
 * When an object carrying BulletView enters this 2D trigger, calls KillMe on that bullet so it
 * ends.
 */
using UnityEngine;

namespace aswangapocalypse
{
	public class BallsCollider : MonoBehaviour 
	{
		public MonsterView monsterParent;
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
