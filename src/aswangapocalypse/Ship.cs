/*
 * Drives a sprite enemy in Unity: it moves by speed and frame time, can pause for a random 2 to 4
 * seconds, reports when it leaves a screen-sized rectangle, fires projectile prefabs from a spawn
 * point, turns toward or drifts after a target, and runs a timed hit reaction. Init must run
 * first, because movement, bound checks and sprite swaps use the transform, renderer, bounds and
 * box collider it stores. Projectiles are parented to the parent of the transform given to Init.
 * The one laser instance is kept so ShootLaser can reuse it and OnDestroy can remove it.
 */
using UnityEngine;
using System.Collections;

namespace aswangapocalypse
{
	public class Ship : MonoBehaviour
	{
		public float speed;
		public float rotateSpeed;
		private Transform myTransform;
		private SpriteRenderer sp;
		/// <summary>
		/// Half-extents in the order +x, -x, +y, -y, used by IsBoundPlayer.
		/// </summary>
		private float[] bounds;
		private bool isStopped;

		public float rotateForce = 100f;
		public float rotateDrag = 10f;
		public float vulnerabilityLength;
		public float subBlink;
		private BoxCollider2D boxCollider;
		public Color colorHitEffect;

		public GameObject bulletGO;
		public GameObject bulletSpreadGO;
		public GameObject bulletLaserGO;
		public GameObject richardShotGO;
		public bool isVulnerableWhenHit;

		public bool useSpriteForRotation;
		public GameObject missileSpawnPoint;
		public Sprite[] movementSprite;

		private LaserBulletView laserBullet;

		public void Init(Transform t)
		{
			myTransform = t;
			sp = myTransform.GetComponent<SpriteRenderer>();
			bounds = new float[4];
			// Example: a width of 800 and panFactorX of 200 give bounds[0] = 500 and bounds[1] =
			// -500.
			bounds[0] = ((Screen.width + Utilities.panFactorX) / 2);
			bounds[1] = ((Screen.width + Utilities.panFactorX) / 2) * -1;
			bounds[2] = ((Screen.height + Utilities.panFactorY) / 2);
			bounds[3] = ((Screen.height + Utilities.panFactorY) / 2) * -1;
			boxCollider = GetComponent<BoxCollider2D>();
		}

		public void MoveUp()
		{
			if (isStopped)
				return;
			
			myTransform.localPosition += Vector3.up * speed * Time.deltaTime;
		}

		public void MoveDown()
		{
			if (isStopped)
				return;
			myTransform.localPosition += Vector3.down * speed * Time.deltaTime;
		}

		public void MoveRight()
		{
			if (isStopped)
				return;
			myTransform.localPosition += Vector3.right * speed * Time.deltaTime;
		}

		public void MoveLeft()
		{
			if (isStopped)
				return;
			myTransform.localPosition += Vector3.left * speed * Time.deltaTime;
		}

		/// <summary>
		/// Returns true as soon as the local position passes any one of the four limits. Being
		/// exactly on a limit still counts as inside.
		/// </summary>
		public bool IsBoundPlayer()
		{
			if (myTransform.localPosition.x > bounds[0])
				return true;
			if (myTransform.localPosition.x < bounds[1])
				return true;
			if (myTransform.localPosition.y > bounds[2])
				return true;
			if (myTransform.localPosition.y < bounds[3])
				return true;

			return false;
		}

		/// <summary>
		/// While already stopped, further calls do nothing, so only one ContinueMove coroutine is
		/// pending at a time.
		/// </summary>
		public void StopAtLocation()
		{
			if (isStopped)
				return;
			
			isStopped = true;
			StartCoroutine(ContinueMove());
		}

		private IEnumerator ContinueMove()
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(2f,4f));
			isStopped = false;
		}

		public void ShootBullet()
		{
			GameObject bullet = Instantiate(bulletGO);
			bullet.transform.parent = myTransform.parent;
			bullet.transform.position = missileSpawnPoint.transform.position;
			bullet.transform.localScale = new Vector3(40, 40, 1);
			bullet.GetComponent<BulletView>().parent = this.GetComponent<MonsterView>();
			this.GetComponent<MonsterView>().ShootSFX();
		}

		public void ShootSpread(){
			GameObject bullet = Instantiate(bulletSpreadGO);
			bullet.transform.parent = myTransform.parent;
			bullet.transform.position = missileSpawnPoint.transform.position;
			bullet.transform.localScale = new Vector3(40,40,1);
			bullet.GetComponent<SpreadView>().monsterParent = this.GetComponent<MonsterView>();
		}

		public void ShootRichardShot(){
			GameObject bullet = Instantiate(richardShotGO);
			bullet.transform.parent = myTransform.parent;
			bullet.transform.position = missileSpawnPoint.transform.position;
			bullet.transform.localScale = new Vector3(30,30,1);
			bullet.GetComponent<RichardBulletView>().monsterParent = this.GetComponent<MonsterView>();
		}

		/// <summary>
		/// Only an active laser object is destroyed here; an inactive one is left in the scene.
		/// </summary>
		void OnDestroy(){
			if(laserBullet != null)
				if(laserBullet.gameObject.activeSelf)
					Destroy(laserBullet.gameObject);
		}

		public void InitializeLaser(){
			GameObject laser = Instantiate(bulletLaserGO);
			laser.transform.parent = myTransform.parent;
			laser.transform.position = missileSpawnPoint.transform.position;
			laser.transform.localScale = new Vector3(1, 1, 1);
			laserBullet = laser.GetComponent<LaserBulletView>();
			laserBullet.monsterParent = this.GetComponent<MonsterView>();
		}

		/// <summary>
		/// Only call this after InitializeLaser has set laserBullet.
		/// </summary>
		public void ShootLaser()
		{
			laserBullet.TriggerLaserAttack();
		}

		public void FaceTarget(Transform player)
		{
			// Rotates from the current up axis to the direction of the target, so the object's up
			// side points at the player in a single call with no smoothing.
			transform.rotation = Quaternion.FromToRotation (transform.up, player.transform.position - transform.position) * transform.rotation;
		}

		public void ChaseTarget(Transform player)
		{
			// Lerp covers a fraction of the remaining distance each frame, so the chase slows as
			// it closes. With speed 8, deltaTime 0.02 and speedFactor 1, t is 0.04. Going through
			// Vector2 sets z to 0.
			transform.position = Vector2.Lerp (transform.position, player.transform.position, (speed/4) * Time.deltaTime * Utilities.speedFactor);
		}

		public void HitEffectTrigger(bool offCollider = false)
		{
			StartCoroutine(HitEffect(offCollider));
		}

		public delegate void OnEvent();

		public event OnEvent onStartHit;
		public event OnEvent onEndHit;

		/// <summary>
		/// Colliders are turned off only when both isVulnerableWhenHit and offCollider are true.
		/// Each call runs its own timer, so overlapping hits can re-enable the colliders early.
		/// </summary>
		private IEnumerator HitEffect(bool offCollider)
		{
			if(onStartHit != null)
				onStartHit();

			if(isVulnerableWhenHit){
				if(offCollider){
					boxCollider.enabled = false;
					GetComponent<CircleCollider2D>().enabled = false;
				}

			}
	
			yield return new WaitForSeconds(vulnerabilityLength);

			if(isVulnerableWhenHit){
				if(offCollider){
					boxCollider.enabled = true;
					GetComponent<CircleCollider2D>().enabled = true;
				}
			}

			if(onEndHit != null)
				onEndHit();
		}

		/// <summary>
		/// With useSpriteForRotation set, movementSprite needs at least four entries, indexed left,
		/// right, up, down.
		/// </summary>
		public void FaceLeftSprite()
		{
			if(useSpriteForRotation)
			{
				sp.sprite = movementSprite[0];
			}
		}

		public void FaceRightSprite()
		{
			if(useSpriteForRotation)
			{
				sp.sprite = movementSprite[1];
			}
		}

		public void FaceUpSprite()
		{
			if(useSpriteForRotation)
			{
				sp.sprite = movementSprite[2];
			}
		}

		public void FaceDownSprite()
		{
			if(useSpriteForRotation)
			{
				sp.sprite = movementSprite[3];
			}
		}
	}
}
