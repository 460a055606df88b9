/*
 * Acts on a monster's parent object from a child that holds the animator. Each method does nothing
 * unless the parent has a MonsterView. The end-of-attack and end-of-hit methods clear the matching
 * animator bools, and BulletSpawn fires the Ship attack that matches the monster type.
 */
using UnityEngine;

namespace aswangapocalypse
{
	public class MonsterAnimationController : MonoBehaviour 
	{
		void Start () 
		{
		
		}
	

		void Update () 
		{
		
		}

		public void OnEndAttacking()
		{
			// transform.parent must exist; this check only returns early when the parent has no
			// MonsterView.
			if ( transform.parent.gameObject.GetComponent<MonsterView>() == null )
			{
				return;
			}
			GetComponent<Animator>().SetBool( "isAttacking", false );
		}

		public void OnEndAHit()
		{
			if ( transform.parent.gameObject.GetComponent<MonsterView>() == null )
			{
				return;
			}
			GetComponent<Animator>().SetBool( "isHit", false );
			GetComponent<Animator>().SetBool( "isNotHurtYet", false );
		}

		public void BulletSpawn()
		{
			if ( transform.parent.gameObject.GetComponent<MonsterView>() == null )
			{
				return;
			}

			// SPREAD_SHOOT, LASER_SHOOT and RICHARD each get their own shot; CACTUS and every
			// other type use ShootBullet.
			if ( transform.parent.gameObject.GetComponent<MonsterView>().monsterType == MONSTER_TYPE.SPREAD_SHOOT )
			{
				transform.parent.gameObject.GetComponent<Ship>().ShootSpread();
			}
			else if ( transform.parent.gameObject.GetComponent<MonsterView>().monsterType == MONSTER_TYPE.LASER_SHOOT )
			{
				transform.parent.gameObject.GetComponent<Ship>().ShootLaser();
			}
			else if ( transform.parent.gameObject.GetComponent<MonsterView>().monsterType == MONSTER_TYPE.RICHARD )
			{
				transform.parent.gameObject.GetComponent<Ship>().ShootRichardShot();
			}
			else if ( transform.parent.gameObject.GetComponent<MonsterView>().monsterType == MONSTER_TYPE.CACTUS )
			{
				transform.parent.gameObject.GetComponent<Ship>().ShootBullet();
			}
			else
			{
				transform.parent.gameObject.GetComponent<Ship>().ShootBullet();
			}
		}
	}
}
