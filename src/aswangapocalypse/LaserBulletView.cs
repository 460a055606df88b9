/*
 * Aims a monster's laser toward the player at Start. TriggerLaserAttack then blinks a warning,
 * sets the shoot animation, signals the laser sound, and destroys the laser lifeSpan seconds
 * later. The laser also destroys itself after 10 seconds regardless, or as soon as its parent
 * monster is hit. Its handlers on the parent's events are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace aswangapocalypse
{
	public class LaserBulletView : View 
	{
		private GameObject player;
		private Vector3 targetPos;
		public Signal<SFX_TYPE> onShootSignal = new Signal<SFX_TYPE>();

		public Animator animator;
		public GameObject warning;
		public MonsterView monsterParent;
		private float lifeSpan = 1;
		void Start () 
		{
			player = GameObject.Find( "Player(Clone)" );
			if ( player != null )
			{
				targetPos = player.transform.position;

				transform.rotation = Quaternion.FromToRotation(transform.up, targetPos - transform.position) ;

			}

			StartCoroutine( SafeLifeTime() );
			// monsterParent must be assigned before Start; these subscriptions are undone in
			// OnDestroy.
			monsterParent.onHitMe += OnHitParent;
			monsterParent.onDie += OnDieParent;

			base.Start();


		}

		public void TriggerLaserAttack()
		{
			StartCoroutine( ShootLaser() );
		}

		IEnumerator ShootLaser()
		{
			float timer = 0;
			float blinkTime =0;
			while ( timer < 0.1f )
			{
				timer += Time.deltaTime;
				blinkTime += Time.deltaTime;
				if ( blinkTime > 0.1f )
				{
					warning.SetActive( !warning.activeSelf  );
					blinkTime = 0;
				}
				yield return 0;
			}
			warning.SetActive( false  );

			if ( animator != null )
			{
				animator.SetBool( "shootLaser", true );
			}
			onShootSignal.Dispatch( SFX_TYPE.LASER);
			StartCoroutine( LifeTime() );
			yield return 0;
			
		}

		IEnumerator LifeTime()
		{
			// lifeSpan is fixed at 1, so the laser lasts one second after firing unless it is
			// destroyed sooner.
			yield return new WaitForSeconds( lifeSpan );   
			Destroy( this.gameObject );
		}

		IEnumerator SafeLifeTime()
		{
			yield return new WaitForSeconds( 10 );   
			Destroy( this.gameObject );
		}

		void OnHitParent( int whatever )
		{
			Destroy( this.gameObject );
		} 

		void OnDieParent()
		{
		} 

		void OnDestroy()
		{
			base.OnDestroy();
			monsterParent.onHitMe -= OnHitParent;
			monsterParent.onDie -= OnDieParent;
		}
	}
}
