/*
 * Drives an enemy bullet. Init loads tuning values, turns the collider off, caches the player and
 * the Ship component, and starts one movement coroutine chosen by the flags. Simple bullets home
 * on the player's target, while spread and spike bullets fly straight along their up axis. The
 * collider comes back on after bulletDelayActive seconds. Expiry belongs to the child
 * BulletLifeSpanView, so KillMe and the lifespan setters write its lifeSpan instead of destroying
 * anything directly.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class BulletView : View 
	{
		public enum BULLET_TYPE
		{
			FOLLOW = 0,
			SPREAD,
			LASER,
			BOLA_SHOT
		}
		public BULLET_TYPE bulletType;
		private GameObject player;
		public float speed;
		public float rotateSpeed;
		private Transform myTransform;
		public SpriteRenderer sp;
		private Ship myShip;
		private BoxCollider2D myCollider;
		private CircleCollider2D myCircleCollider;
		public Color enabledColor;
		public Color disabledColor;
		public Sprite[] bulletSprites;
		public float bulletDelayActive = 1.0f;
		public bool isNotSimpleBullet;
		public bool isSpread;
		public bool isLaser;
		public bool isSpike;
		public MonsterView parent;
		private Vector3 targetPos;

		public delegate void OnBulletEvent();
		public event OnBulletEvent onDie;
		/// <summary>
		/// Shared by all bullets: GetGameData writes the loaded lifespan here, and Init copies it
		/// into each new bullet's child timer.
		/// </summary>
		public static int lifeSpan = 5;
		internal void Init()
		{
			GetGameData();
			// A BoxCollider2D is used if present, otherwise the CircleCollider2D; either one stays
			// off until EnableCollider runs.
			if ( GetComponent<BoxCollider2D>() != null )
			{
				myCollider = GetComponent<BoxCollider2D>();
				myCollider.enabled = false;
			}
			else
			{
				myCircleCollider = GetComponent<CircleCollider2D>();
				myCircleCollider.enabled = false;
			}

			myTransform = transform;
			player = GameObject.FindGameObjectWithTag("Player");
			myShip = GetComponent<Ship>();
			myShip.Init ( myTransform );
			StartCoroutine( EnableCollider() );
			GetComponentInChildren<BulletLifeSpanView>().lifeSpan = BulletView.lifeSpan;
			// If isNotSimpleBullet is set but neither isSpread nor isSpike is, no movement
			// coroutine starts.
			if ( !isNotSimpleBullet )
			{
				StartCoroutine ( EnumeratedUpdate() );
			}
			else
			{
				if ( isSpread )
				{
					StartCoroutine ( EnumeratedSpreadUpdate() );
				}
				else if ( isSpike )
				{
					StartCoroutine ( EnumeratedSpikeUpdate() );
				}
			}
		}

		/// <summary>
		/// Homing steers toward a target refreshed only every 0.1 s; timer starts at 0.1 so the
		/// first frame already picks one before it moves.
		/// </summary>
		IEnumerator EnumeratedUpdate()
		{
			float rethinkTime = 0.1f;
			float timer = 0.1f;
			while ( this.gameObject.activeSelf  )
			{
				if ( timer >= rethinkTime )
				{
					targetPos = player.GetComponent<PlayerView>().target.transform.position;
					timer = 0;
				}
				// Turns so transform.up points at the target, then moves toward it by at most
				// speed times frame time times Utilities.speedFactor.
				transform.rotation = Quaternion.FromToRotation(transform.up, targetPos - transform.position) * transform.rotation;
				transform.position = Vector2.MoveTowards(transform.position, targetPos, speed * Time.deltaTime * Utilities.speedFactor);
				timer += Time.deltaTime;

				yield return 0;
			}
		}

		IEnumerator EnumeratedSpreadUpdate()
		{
			
			while ( this.gameObject.activeSelf  )
			{
				transform.position += transform.up * speed * Time.deltaTime * Utilities.speedFactor;
				yield return 0;
			}
		}

		IEnumerator EnumeratedSpikeUpdate()
		{
			// Spike bullets copy their heading from the parent monster once and then never turn.
			transform.localRotation = parent.transform.localRotation;

			while ( this.gameObject.activeSelf  )
			{
				transform.position += transform.up * speed * Time.deltaTime * Utilities.speedFactor;
				yield return 0;
			}
		}
				
		IEnumerator EnableCollider()
		{
			yield return new WaitForSeconds( bulletDelayActive );   
			if ( GetComponent<BoxCollider2D>() != null )
			{
				myCollider = GetComponent<BoxCollider2D>();
				myCollider.enabled = true; 
			}
			else
			{
				myCircleCollider = GetComponent<CircleCollider2D>();
				myCircleCollider.enabled = true; 
			}
		}

		public void AdjustBulletLifeSpan( int value )
		{
			GetComponentInChildren<BulletLifeSpanView>().lifeSpan = value;
		}

		public void SaveGameData()
		{
			AdminToolView.SaveData( (int) ADMIN_VALUE_TYPE.BULLET_LIFE_SPAN, GetComponentInChildren<BulletLifeSpanView>().lifeSpan );
			AdminToolView.SaveData( (int) ADMIN_VALUE_TYPE.BULLET_SPEED, speed );
			AdminToolView.SaveData( (int) ADMIN_VALUE_TYPE.BULLET_ROTATE_SPEED, rotateSpeed );
		}

		public void GetGameData()
		{
			// A bullet with no child BulletLifeSpanView is destroyed right away instead of loading
			// values.
			if ( GetComponentInChildren<BulletLifeSpanView>()  == null )
			{
				Destroy( this.gameObject );
				return;
			}
			// The chained assignment stores the same loaded value in the child timer and in the
			// static lifeSpan, truncated to int; for example, 4.7 becomes 4.
			lifeSpan = GetComponentInChildren<BulletLifeSpanView>().lifeSpan = (int)  AdminToolView.GetData( (int) ADMIN_VALUE_TYPE.BULLET_LIFE_SPAN );
			speed = AdminToolView.GetData( (int) ADMIN_VALUE_TYPE.BULLET_SPEED );
			rotateSpeed = AdminToolView.GetData( (int) ADMIN_VALUE_TYPE.BULLET_ROTATE_SPEED );
			
		}

		public void KillMe()
		{
			// A lifespan of zero makes the child's next Update reach its limit and destroy the
			// bullet with smoke.
			GetComponentInChildren<BulletLifeSpanView>().lifeSpan = 0;
		}

		void OnDestroy()
		{
			base.OnDestroy();
			// onDie subscribers are notified after the base view cleanup; the null check skips
			// this when there are no subscribers.
			if ( onDie != null )
			{
				onDie() ;
			}
		}
	}
}
