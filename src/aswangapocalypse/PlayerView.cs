/*
 * Drives the player ship: Init binds the player model, settings and wardrobe bonus, then
 * FixedUpdate turns joystick or tilt input into Rigidbody2D velocity. Trigger hits from bullets,
 * lasers, balls and monsters lower life, start hit effects or call Death, and report outcomes
 * through Signals for mediators to handle. Public methods switch super mode, revive, hide the
 * player on pause and save or load tuning values through AdminToolView. Wardrobe bonuses write
 * shared statics (Player.MAX_LIFE, PowerUpSlowView.powerUpSlowEffectiveTime, UIHudView.superTimer,
 * CircleColliderForExplosionPowerUp.isWholeStage), and most methods rely on Init having run first.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse {

	public class PlayerView : View
	{

		public IPlayer player;
		public CNJoystick MovementJoystick;

		public GameObject target;

		Transform myTransform;

		Ship myShip;

		[Inject]
		public IGameEventMetricsManager metricsManager { get; set; }

		[HideInInspector]
		public Signal<float> onHitPlayer = new Signal<float>();
		[HideInInspector]
		public Signal<SFX_TYPE> onDie = new Signal<SFX_TYPE>();
		[HideInInspector]
		public Signal<int> onGameOver = new Signal<int>();
		[HideInInspector]
		public Signal startPowerUp = new Signal();
		[HideInInspector]
		public Signal superAvailableSignal = new Signal();

		[HideInInspector]
		public Signal<string> onDieMetrics = new Signal<string>();

		public GameObject superEffect;

		float gyroSpeed;
		float joystickSpeed;

		Animator animator;

		IGameSettings gameSettings;
		IWardrobeManager wardrobeManager;

		/// <summary>
		/// The player must be assigned before GetPlayer() is read, and ProcessWardrobePowerUps runs
		/// after InitValues, so its life settings are the last ones written before MAX_LIFE is
		/// copied.
		/// </summary>
		public void Init (IPlayer newPlayer, IGameSettings newGameSettings, IWardrobeManager newWardrobeManager)
		{
			
			gameSettings = newGameSettings;

			player = newPlayer;
			GetPlayer().isDead = false;
			wardrobeManager = newWardrobeManager;
			player.InitValues ();

			ProcessWardrobePowerUps();

			myShip = GetComponent<Ship> ();

			myTransform = transform;
			myShip.Init (myTransform);

			// MAX_LIFE is static and copied from the life the wardrobe step left, 5 by default or
			// 6 with the extra-HP bonus; every hit fraction divides by it.
			Player.MAX_LIFE = player.life;

			// These handlers toggle player.isVulnerable, so hits are absorbed between the ship's
			// start-hit and end-hit events; OnDestroy unsubscribes them.
			myShip.onStartHit += StartHit;
			myShip.onEndHit += EndHit;

			animator = GetComponentInChildren<Animator> ();

			MovementJoystick = GameObject.Find ("CNJoystickMovement").GetComponent<CNJoystick>();

			// Slot 18 holds the gyro choice that SaveGameData writes; a value of 1 disables the
			// on-screen joystick.
			if (AdminToolView.GetData (18) == 1) {
				MovementJoystick.Disable ();
			}
				
		}

		/// <summary>
		/// Applies the equipped wardrobe item's bonus on top of fresh defaults.
		/// </summary>
		void ProcessWardrobePowerUps()
		{

			// Resetting first keeps the static bonuses from stacking across Init calls: with slow
			// bonus id 3 the slow time is 10 + 1 = 11 on every Init, not 12 on the second.
			ResetStatsFirst ();


			// A stored "currentEquipped" of 0 means no item, so the defaults stand.
			if (ObscuredPrefs.GetInt ("currentEquipped") == 0) {
				return;
			}

			var powerUpId = wardrobeManager.GetPowerUpId(ObscuredPrefs.GetInt ("currentEquipped"));

			switch (powerUpId) {
			// Ids without a case, and the coin ids 0 and 1, change nothing here.
			default:
				break;
			case 0://1 coin
				break;
			case 1://5 coins
				break;
			case 2://extra hp
				// Raises both current and maximum life, so a hit then costs 1/6 of the bar instead
				// of 1/5.
				player.life = 6;
				Player.MAX_LIFE = 6;
				onHitPlayer.Dispatch (0);
				break;
			case 3://slow
				PowerUpSlowView.powerUpSlowEffectiveTime += 1;
				break;
			case 4://slow extended
				PowerUpSlowView.powerUpSlowEffectiveTime += 2;
				break;
			case 5://superIncrease
				UIHudView.superTimer += 0.5f;
				break;
			case 6://superIncrease+1
				UIHudView.superTimer += 1f;
				break;
			case 22:
				CircleColliderForExplosionPowerUp.isWholeStage = true;
				break;
			case 23:
				UIHudView.superTimer += 1.5f;
				break;
			}
		}

		void ResetStatsFirst()
		{
			PowerUpSlowView.powerUpSlowEffectiveTime = 10f;
			player.life = 5;
			Player.MAX_LIFE = 5;
			UIHudView.superTimer = 5f;

			CircleColliderForExplosionPowerUp.isWholeStage = false;
		}

		void FixedUpdate()
		{

			// Nothing moves before Init supplies a player or after death.
			if (player == null) {
				return;
			}

			if (player.isDead) {
				return;
			}
			
			// The joystick wins if both flags are 1; with neither set, the velocity is left
			// unchanged.
			if (gameSettings.isJoystickOn == 1) {
				JoystickImplementation ();
				return;
			} else if(gameSettings.isGyroOn == 1) {
				GyroImplementation ();
				return;
			} 
		}

		void GyroImplementation ()
		{
			Vector3 dir = Input.acceleration;
			dir = new Vector3(dir.x, Input.acceleration.y, 0);

			Vector3 vel = Vector3.zero;

			// Tilt on each axis is clamped to ±0.3, so tilting past that point adds no speed; for
			// example x = 0.7 becomes 0.3.
			if (dir.x < -0.3f) {
				dir.x = -0.3f;
			}

			if (dir.x > 0.3f) {
				dir.x = 0.3f;
			}

			if (dir.y < -0.3f) {
				dir.y = -0.3f;
			}

			if (dir.y > 0.3f) {
				dir.y = 0.3f;
			}



			// Example: dir.x 0.3, deltaTime 0.02 and gyroSpeed 100 give 0.3 × 0.02 × 100 × 5.5 =
			// 3.3.
			vel.x = dir.x * Time.deltaTime * gyroSpeed * 5f * 1.1f;
			vel.y = dir.y * Time.deltaTime * gyroSpeed* 5f * 1.1f;

			transform.GetComponent<Rigidbody2D>().velocity = vel;
		
		}

		void JoystickImplementation ()
		{
			Vector2 vel = transform.GetComponent<Rigidbody2D> ().velocity;

			Vector3 dir = new Vector3 (MovementJoystick.GetAxis ("Horizontal"), MovementJoystick.GetAxis ("Vertical"), 0);

			// Unlike tilt, stick axes are not clamped here, so the factor 2 gives full-stick speed
			// of joystickSpeed × 2 × deltaTime.
			vel.x = dir.x * joystickSpeed * Time.deltaTime * 2f;
			vel.y = dir.y * joystickSpeed * Time.deltaTime * 2f;

			transform.GetComponent<Rigidbody2D> ().velocity = vel;			
		}


		public void ResetAxisToZero(bool isPaused)
		{

			// The stick is reset only when the stored "isUsingGyro" value is 0.
			if (ObscuredPrefs.GetFloat("isUsingGyro") == 0) {
				
				MovementJoystick.ResetAxisToZero ();
			}
		}

		void KeyboardImplementation()
		{
			Vector2 vel = transform.GetComponent<Rigidbody2D> ().velocity;

			// Keyboard axes scale by myShip.speed rather than the admin-tuned joystickSpeed.
			vel.x = Input.GetAxis ("Horizontal") * myShip.speed * Time.deltaTime;
			vel.y = Input.GetAxis ("Vertical") * myShip.speed * Time.deltaTime;

			transform.GetComponent<Rigidbody2D>().velocity = vel;
		
		}

		/// <summary>
		/// Checks the colliding object's components in order (bullet, laser, balls, monster) and
		/// handles only the first that matches.
		/// </summary>
		void OnTriggerEnter2D (Collider2D col)
		{
		
			if (col.GetComponent<BulletView> () != null) {
				// While the player is invulnerable or in super mode the hit is absorbed: non-laser
				// bullets and any BallsCollider object are removed, and onHitPlayer reports 0.
				if (player.isVulnerable == false||player.isSuperMode==1) {
					if (col.GetComponent<BulletView> ().isLaser == false) {
						col.GetComponent<BulletView> ().KillMe ();
					}
					if (col.GetComponent<BallsCollider> () != null) {
						Destroy (col.GetComponent<BallsCollider> ().gameObject);
					}

					onHitPlayer.Dispatch (0);
					return;
				} else {
					// God mode skips the life loss and metrics, but the bullet is still removed
					// and the death check still runs.
					if (player.isGodMode == 0) {						
						player.life--;
						// The payload is one hit's share of the bar, for example 1/5 = 0.2 at
						// default life.
						onHitPlayer.Dispatch (1f/Player.MAX_LIFE);
						metricsManager.RegisterActionByUser(GAME_EVENTS.BULLET_TYPE, col.GetComponent<BulletView>().bulletType.ToString());
					}
					if (col.GetComponent<BulletView> ().isLaser == false) {
						col.GetComponent<BulletView> ().KillMe ();
					}

					// The isDead check lets Death and its signals run only once, even if several
					// hits land in the same frame.
					if (player.life <= 0 && player.isDead == false) {
						Death ();
						onDieMetrics.Dispatch (col.GetComponent<BulletView> ().bulletType.ToString ());
						onDie.Dispatch (SFX_TYPE.DIE);
						player.SaveInventoryCoins ();
					} else {
						// A hit the player survives plays the hit animation and the ship's hit
						// effect.
						animator.SetBool ("isHit", true);
						myShip.HitEffectTrigger (false);
					}

					return;
				}
			} else if (col.GetComponent<LaserCollider> () != null) {
				if (player.isVulnerable == false || player.isSuperMode == 1) {
					
					onHitPlayer.Dispatch (0);
					return;
				} else {
					if (player.isGodMode == 0) {						
						player.life--;
						onHitPlayer.Dispatch (1f/Player.MAX_LIFE);
						metricsManager.RegisterActionByUser(GAME_EVENTS.BULLET_TYPE, "laser");
					}

					if (player.life <= 0 && player.isDead == false) {
						Death ();
						onDieMetrics.Dispatch ("laser");
						onDie.Dispatch (SFX_TYPE.DIE);
						player.SaveInventoryCoins ();
						
					} else {
						animator.SetBool ("isHit", true);
						myShip.HitEffectTrigger (false);
					}
					return;
				}
			}else if (col.GetComponent<BallsCollider> () != null) {
				if (player.isVulnerable == false|| player.isSuperMode == 1) {
					
					onHitPlayer.Dispatch (0);
					return;
				} else {
					// Unlike the bullet branch, the ball object is destroyed only when life is
					// actually taken.
					if (player.isGodMode == 0) {						
						player.life--;
						onHitPlayer.Dispatch (1f/Player.MAX_LIFE);
						metricsManager.RegisterActionByUser(GAME_EVENTS.BULLET_TYPE, "balls");
						Destroy (col.GetComponent<BallsCollider> ().gameObject);
					}

					if (player.life <= 0 && player.isDead == false) {
						Death ();
						onDieMetrics.Dispatch ("balls");
						onDie.Dispatch (SFX_TYPE.DIE);
						player.SaveInventoryCoins ();

					} else {
						animator.SetBool ("isHit", true);
						myShip.HitEffectTrigger (false);
					}
					return;
				}
			} else if (col.GetComponent<MonsterView> () != null) {
				// Monster contact takes no life in this method; only super mode acts, by hitting
				// the monster.
				if (player.isSuperMode == 1) {					
					col.GetComponent<MonsterView> ().HitMonster (true);
				}	
			} else if (col.GetComponent<BulletView> () != null) {
				if (player.isSuperMode == 1 || player.isVulnerable == false) {
					col.GetComponent<BulletView>().KillMe ();
				}
			}

		}

		/// <summary>
		/// Marks the player dead: disabling the box collider stops further hits from registering,
		/// and onGameOver carries the coin total.
		/// </summary>
		void Death()
		{
			player.isDead = true;
			transform.localRotation = Quaternion.identity;
			animator.SetBool ("isDead", true);

			GetComponent<BoxCollider2D>().enabled = false;
			onGameOver.Dispatch(player.coins);



			MonsterView.count = 0;
		}


		public void UseGyro()
		{
			gameSettings.isGyroOn = 1;
			gameSettings.isJoystickOn = 0;
		}

		public void UseJoystick()
		{
			gameSettings.isGyroOn = 0;
			gameSettings.isJoystickOn = 1;
		}

		/// <summary>
		/// Horizontal input is checked before vertical: with compValue 0.2, x = -0.5 faces left,
		/// while x = 0.1 and y = 0.3 faces up; inside ±0.2 on both axes nothing changes.
		/// </summary>
		void FaceAnimation(float xpos, float ypos, float compValue)
		{

			if (xpos < compValue * -1) {
				animator.SetBool ("isMovingLeft", true);
				myShip.FaceLeftSprite ();
			} else if (xpos > compValue) {
				animator.SetBool ("isMovingLeft", false);
				myShip.FaceRightSprite ();
			} else if (ypos < compValue * -1) {
				myShip.FaceDownSprite ();
			} else if (ypos > compValue) {
				myShip.FaceUpSprite ();
			}
		}


		/// <summary>
		/// Clearing isPowerUpAvailable makes superAvailableSignal fire once per cooldown;
		/// OnEndSuperCoolDownSignal sets it again.
		/// </summary>
		void IsSuperIsAvailable()
		{
			if (player.isPowerUpAvailable && player.coins >= Player.superCoinValue) {
				player.isPowerUpAvailable = false;
				superAvailableSignal.Dispatch ();
			}
		}

		void StartHit()
		{
			player.isVulnerable = false;
		}

		void EndHit()
		{
			player.isVulnerable = true;
		}

		override protected void OnDestroy ()
		{
			base.OnDestroy ();
			myShip.onStartHit -= StartHit;
			myShip.onEndHit -= EndHit;

		}

		/// <summary>
		/// Stores tuning values in AdminToolView slots that GetGameData and Init read back; the
		/// gyro choice goes to slot 18 as 1 or 0.
		/// </summary>
		public void SaveGameData()
		{
			AdminToolView.SaveData (15, player.life);
			AdminToolView.SaveData (16, gyroSpeed);
			AdminToolView.SaveData (17, joystickSpeed);
			AdminToolView.SaveData (19, myShip.rotateSpeed);
			AdminToolView.SaveData (20, player.isGodMode);

			int isUsingGyro = 0;

			if (gameSettings.isGyroOn == 1) {
				isUsingGyro = 1;
			} else {
				isUsingGyro = 0;
			}
			AdminToolView.SaveData (18, isUsingGyro);

		}

		public void GetGameData()
		{
			gyroSpeed = AdminToolView.GetData (16);
			joystickSpeed = AdminToolView.GetData (17);
			myShip.rotateSpeed = AdminToolView.GetData (19);
			player.isGodMode = (int)AdminToolView.GetData (20);

			int isUsingGyro = (int)AdminToolView.GetData (18);

			// Any positive slot-18 value selects gyro, and zero or below selects joystick, so
			// exactly one mode ends up on.
			if (isUsingGyro > 0) {
				gameSettings.isGyroOn = 1;
				gameSettings.isJoystickOn = 0;
			} else {
				gameSettings.isGyroOn = 0;
				gameSettings.isJoystickOn = 1;
			}

		}

		/// <summary>
		/// Super mode makes the player invulnerable, charges superCoinValue and widens the circle
		/// collider from radius 0.45 to 2.4 with a lower offset.
		/// </summary>
		public void ActivatePowerUp()
		{
			player.isVulnerable = false;
			player.isSuperMode = 1;
			player.AddCoins (-Player.superCoinValue);

			superEffect.SetActive (true);
			animator.SetBool ("isSuperMode", true);

			GetComponent<CircleCollider2D> ().radius = 2.4f;
			GetComponent<CircleCollider2D> ().offset = new Vector2 (0, 1f);
		}

		/// <summary>
		/// Restores the collider radius and offset that ActivatePowerUp changed; the two methods
		/// must keep matching values.
		/// </summary>
		public void DeactivatePowerUp()
		{
			player.isSuperMode = 0;
			player.isVulnerable = true;
			animator.SetBool ("isSuperMode", false);
			superEffect.SetActive (false);


			GetComponent<CircleCollider2D> ().radius = 0.45f;
			GetComponent<CircleCollider2D> ().offset = new Vector2 (0, 1.5f);
		}

		public void OnEndSuperCoolDownSignal ()
		{
			player.isPowerUpAvailable = true;
			IsSuperIsAvailable ();
		}

		/// <summary>
		/// Moves the player back to the local origin, re-enables the collider that Death disabled,
		/// and clears isDead last.
		/// </summary>
		public void RessurectPlayer(bool isFromAds)
		{
			MovementJoystick.ResetAxisToZero();
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			animator.SetBool ("isDead", false);
			animator.SetBool ("isMovingLeft", false);

			GetComponent<BoxCollider2D>().enabled = true;

			// Coins are charged only for a revive that is not from an ad and only when the balance
			// covers ressurectValue; otherwise no coins are taken.
			if (player.GetCoins () >= Player.ressurectValue && !isFromAds) {
				
				player.AddCoins (-Player.ressurectValue);

			}

			player.isDead = false;
		}

		public void OnGetcoin ()
		{
			IsSuperIsAvailable ();
		}

		/// <summary>
		/// Pausing hides the sprite child by scaling it to zero and disables the box collider so
		/// the hidden player takes no hits; resuming restores both and reapplies the super-mode
		/// animation flag.
		/// </summary>
		public void DisplayPlayer(bool isPaused)
		{
			if (isPaused) {
				transform.GetChild (0).gameObject.transform.localScale = Vector3.zero;
				GetComponent<BoxCollider2D> ().enabled = false;
			} else {
				transform.GetChild (0).gameObject.transform.localScale = Vector3.one;
				GetComponent<BoxCollider2D> ().enabled = true;
				if (player.isSuperMode == 1) {
					animator.SetBool ("isSuperMode", true);
				}
			}
		}

		public IPlayer GetPlayer()
		{
			return this.player;
		}

	}
}
