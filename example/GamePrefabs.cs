using UnityEngine;
using aswangapocalypse;

namespace Example
{
	/// <summary>
	/// The in-game prefabs: MainGameUI (the round, with the player and the spawners), UIHud, UIIndicators,
	/// and what they spawn: the player, six monsters and their shots, coins, pickups and effects. The
	/// three UI roots carry NGUI's pixel scale (2/720), so that under the context root a local unit is a
	/// pixel; the code sets the sizes of what it spawns (player 44, coin 70, pickups 80, bullets 40). A root
	/// gets its scale after its parts, since parenting keeps world values.
	/// </summary>
	public static class GamePrefabs
	{
		/// <summary>
		/// A screen 720 px tall spans 2 world units, so 1 px is about 0.00278 units.
		/// </summary>
		const float Px = 2f / 720f;

		/// <summary>
		/// What the buttons' On Click and the clips' animation events of these prefabs call: a component
		/// type, then its methods. The host's `call` runs these and nothing else.
		/// </summary>
		public static readonly string[] Clicks = {
			"UIHudView StartPowerUp ClickPause ToggleControl OnClickAds OnRestart WatchAdsForFreeContinue OnClickNo OnRetry OnMainMenu ShareFBScore BuyCoins",
			"UIHudView SaveData DontJoinYet LoginFB RetrySave DontRetrySave ClickClaim CloseRewardMessage",
			"InventoryButton ActivatePowerUp",
			"PowerUpButtonAnimationControllerView OnEndCoolDown",
			"MonsterAnimationController BulletSpawn OnEndAttacking OnEndAHit",
			"PlayerAnimatorView ResetHit",
			"PowerUpLifeSpanAnimator OnDisappear",
			"AnimatorOnEndDestroyer DestroyAfterAnimation",
			"CutSceneSFXPlayer PlaySFX",
			"AchievementAnimatorScript OnFinishAnimation OnFinishAnimationBitCoin",
			"HitOverlayView PlayOnce"
		};

		public static void Register()
		{
			GameObject smoke = Effect("Smoke", 0.5f);
			GameObject explosion = Effect("EnemyExplosion", 1f);
			Engine.RegisterResource("EnemyExplosion", explosion);
			// the clip's event plays the blast's own sound
			explosion.AddComponent<CutSceneSFXPlayer>().audio = explosion.AddComponent<AudioSource>();
			explosion.GetComponent<AudioSource>().clip = new AudioClip { name = "Blast" };
			GameObject pickupEffect = PickupEffect();
			GameObject popup = ScorePopup();
			GameObject arrow = Engine.NewPrefab("Arrow");
			arrow.AddComponent<UISprite>();
			arrow.AddComponent<Indicators>();

			GameObject bullet = Bullet(Engine.NewPrefab("Bullet"), BulletView.BULLET_TYPE.FOLLOW, smoke, null);
			GameObject spike = Bullet(Engine.NewPrefab("Spike"), BulletView.BULLET_TYPE.FOLLOW, smoke, null);
			// The spike uses the plain bullet setup and only these two flags set it apart.
			spike.GetComponent<BulletView>().isNotSimpleBullet = spike.GetComponent<BulletView>().isSpike = true;
			// Fred and Barney share one bullet prefab.
			Monster("Fred", MONSTER_TYPE.ROAMING_SHOOT, AchievementType.FRED_SLAYER, 1, 1, popup, arrow).bulletGO = bullet;
			Monster("Barney", MONSTER_TYPE.STEADY_SHOOT, AchievementType.BARNEY_SLAYER, 2, 2, popup, arrow).bulletGO = bullet;
			Monster("Sunny", MONSTER_TYPE.SPREAD_SHOOT, AchievementType.SUNNY_SLAYER, 2, 3, popup, arrow).bulletSpreadGO = Spread(smoke);
			Monster("Eugene", MONSTER_TYPE.LASER_SHOOT, AchievementType.EUGENE_SLAYER, 3, 4, popup, arrow).bulletLaserGO = Laser();
			Monster("Richard", MONSTER_TYPE.RICHARD, AchievementType.RICHARD_SLAYER, 3, 5, popup, arrow).richardShotGO = RichardShot(smoke);
			Monster("Spike", MONSTER_TYPE.CACTUS, AchievementType.SPIKE_SLAYER, 2, 2, popup, arrow).bulletGO = spike;

			GameObject hp = Pickup(Build.Prefab("PowerUpHP"));
			hp.AddComponent<PowerUpHPView>().getEffect = pickupEffect;
			GameObject slow = Pickup(Engine.NewPrefab("PowerUpSlow"));
			PowerUpSlowView slowView = slow.AddComponent<PowerUpSlowView>();
			slowView.getEffect = pickupEffect;
			// Depends on the "Anim" child that Pickup has just made, so this must follow the
			// Pickup call.
			slowView.animatedObject = slow.transform.Find("Anim").gameObject;
			slowView.fog = Build.Child(slow, "Fog", false);
			slowView.fog.AddComponent<SpriteRenderer>();
			GameObject bomb = Pickup(Engine.NewPrefab("PowerUpBomb"));
			PowerUpExplosionView bombView = bomb.AddComponent<PowerUpExplosionView>();
			bombView.getEffect = pickupEffect;
			// Same "Anim" child as the slow pickup, made by Pickup.
			bombView.animatedBomb = bomb.transform.Find("Anim").gameObject;
			bombView.CircleCollider = Build.Child(bomb, "Blast", false);
			bombView.CircleCollider.AddComponent<SpriteRenderer>();
			// This radius of 20 is in the bomb's local units and dwarfs the pickup's own box of 1.
			Trigger<CircleCollider2D>(bombView.CircleCollider, 20f);
			bombView.CircleCollider.AddComponent<CircleColliderForExplosionPowerUp>();

			Coin(popup);
			// Every Monster call above must come first, as they fill the array. The clone is a
			// shallow copy, so a later Register that refills the static array leaves this view's
			// array as it is.
			MainGameUI(Player(), (GameObject[])monsters.Clone(), new[] { bomb, slow });
			// The HUD gets all three pickups, while the round spawns only the bomb and the slow
			// one. HP comes to the round through the hidden pickup below.
			UIHud(new[] { hp, slow, bomb }, Effect("Sparkle", 0.5f));
			GameObject indicators = Build.Prefab("UIIndicators");
			Build.Child(indicators, "Arrows");
			// Scaled after "Arrows" is added, like the other roots.
			indicators.transform.localScale = Vector3.one * Px;
		}

		// ---- small parts ----

		static UILabel Label(GameObject parent, string name, string text = "")
		{
			UILabel label = Build.Child<UILabel>(parent, name);
			label.text = text;
			return label;
		}

		static T Trigger<T>(GameObject go, float size) where T : Collider2D
		{
			T collider = go.AddComponent<T>();
			collider.isTrigger = true;
			// Only circles and boxes are handled: size is the radius of a circle and both sides of
			// a box.
			if (collider is CircleCollider2D)
				(collider as CircleCollider2D).radius = size;
			else
				(collider as BoxCollider2D).size = new Vector2(size, size);
			return collider;
		}

		// A self-destroying effect (explosion, smoke).
		static GameObject Effect(string name, float time)
		{
			GameObject effect = Engine.NewPrefab(name);
			effect.AddComponent<SpriteRenderer>();
			effect.AddComponent<Animator>();
			effect.AddComponent<ExplosionDestroyer>().time = time;
			return effect;
		}

		// The flash of a pickup taken: its clip ends with the event AnimatorOnEndDestroyer.DestroyAfterAnimation.
		static GameObject PickupEffect()
		{
			GameObject effect = Engine.NewPrefab("PickupEffect");
			GameObject anim = Build.Child(effect, "Anim");
			anim.AddComponent<SpriteRenderer>();
			anim.AddComponent<Animator>();
			// Points at the root, so the whole effect is removed and not just the animated child.
			anim.AddComponent<AnimatorOnEndDestroyer>().parent = effect;
			return effect;
		}

		static GameObject ScorePopup()
		{
			GameObject popup = Engine.NewPrefab("ScorePopup");
			Score score = popup.AddComponent<Score>();
			// Six sprites, "+0" to "+5". The monsters' scores set below run from 1 to 5.
			score.spriteSet = new Sprite[6];
			for (int i = 0; i < score.spriteSet.Length; i++)
				score.spriteSet[i] = new Sprite { name = "+" + i };
			score.mySign = Build.Child<SpriteRenderer>(popup, "Sign");
			score.mySprite = Build.Child<SpriteRenderer>(popup, "Number");
			return popup;
		}

		// ---- shots ----

		// An enemy bullet: BulletView, Ship, a trigger that wakes after a second, and the lifespan child
		// that leaves smoke under the parent of smokeParent (the bullet itself when null).
		static GameObject Bullet(GameObject bullet, BulletView.BULLET_TYPE type, GameObject smoke, Transform smokeParent)
		{
			bullet.AddComponent<SpriteRenderer>();
			bullet.AddComponent<BulletView>().bulletType = type;
			bullet.AddComponent<Ship>();
			// A radius of 0.25 in the bullet's local units.
			Trigger<CircleCollider2D>(bullet, 0.25f);
			BulletLifeSpanView life = Build.Child<BulletLifeSpanView>(bullet, "LifeSpan");
			life.Smoke = smoke;
			life.lifeSpan = 5;
			life.parent = smokeParent ?? bullet.transform;
			return bullet;
		}

		// Three seeds fanned out, each flying along its own up.
		static GameObject Spread(GameObject smoke)
		{
			GameObject spread = Engine.NewPrefab("Spread");
			spread.AddComponent<SpreadView>().speed = 1.5f;
			for (int i = 0; i < 3; i++)
			{
				GameObject seed = Bullet(Build.Child(spread, "Seed" + i), BulletView.BULLET_TYPE.SPREAD, smoke, spread.transform);
				seed.GetComponent<BulletView>().isNotSimpleBullet = seed.GetComponent<BulletView>().isSpread = true;
				// Tilts of -20, 0 and 20 degrees, with the middle seed straight along the spread's
				// up.
				seed.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 20 * (i - 1)));
			}
			return spread;
		}

		// The laser is spawned at scale 1 under the monsters (so in pixels): a beam 1400 long from the muzzle
		// along its up, and the warning sprite that blinks before the shot. The beam's collider is off until
		// the shoot clip, which the animator's "shootLaser" starts, turns it on.
		static GameObject Laser()
		{
			GameObject laser = Engine.NewPrefab("Laser");
			LaserBulletView view = laser.AddComponent<LaserBulletView>();
			view.warning = Build.Child(laser, "Warning", false);
			view.warning.AddComponent<SpriteRenderer>();
			GameObject beam = Build.Child(laser, "Beam");
			view.animator = beam.AddComponent<Animator>();
			beam.AddComponent<SpriteRenderer>();
			beam.AddComponent<LaserCollider>();
			// The side of 1 is only a placeholder, as the box gets its real size on the next line.
			BoxCollider2D box = Trigger<BoxCollider2D>(beam, 1f);
			// A box 16 wide and 1400 long, with its centre 700 up, so it runs from the muzzle (0)
			// to 1400 along up.
			box.size = new Vector2(16, 1400);
			box.offset = new Vector2(0, 700);
			// Off here so the beam can't hit before the shoot clip turns it on.
			box.enabled = false;
			view.animator.StandInClipEnables("shootLaser", box);
			return laser;
		}

		// Richard's eggplant: two balls flying together.
		static GameObject RichardShot(GameObject smoke)
		{
			GameObject shot = Engine.NewPrefab("RichardShot");
			RichardBulletView view = shot.AddComponent<RichardBulletView>();
			view.speed = 1f;
			view.lifeSpan = 5;
			view.bullets = new GameObject[2];
			for (int i = 0; i < view.bullets.Length; i++)
			{
				GameObject ball = Build.Child(shot, "Ball" + i);
				// The two balls sit at x -0.5 and 0.5, one unit apart and centred on the shot.
				ball.transform.localPosition = new Vector3(i * 1f - 0.5f, 0, 0);
				ball.AddComponent<SpriteRenderer>();
				ball.AddComponent<BallsCollider>();
				Trigger<CircleCollider2D>(ball, 0.4f);
				BulletLifeSpanView life = Build.Child<BulletLifeSpanView>(ball, "LifeSpan");
				life.Smoke = smoke;
				life.lifeSpan = 10;
				life.parent = shot.transform;
				view.bullets[i] = ball;
			}
			return shot;
		}

		// ---- monsters ----

		// The monsters in MONSTER_TYPE order (the cactus last), as MainGameUIView.monsterGO wants them.
		static readonly GameObject[] monsters = new GameObject[6];

		// A monster: MonsterView, Ship and PlayerBoundary on a trigger circle, the animated sprite child
		// that receives the clip events (MonsterAnimationController), and the muzzle outside its collider.
		static Ship Monster(string name, MONSTER_TYPE type, AchievementType achievement, int life, int score, GameObject popup, GameObject arrow)
		{
			GameObject monster = Engine.NewPrefab(name);
			MonsterView view = monster.AddComponent<MonsterView>();
			view.monsterType = type;
			view.monsterAchievementType = achievement;
			view.life = life;
			view.containScore = score;
			view.score = popup;
			view.arrowIndicator = arrow;
			// Matches the 60 pixel scale the monster root is given at the end.
			view.scaleAdjustment = new Vector3(60, 60, 1);
			// Four points in pixels, 600 px left and right and 320 px up and down from the centre.
			view.cactusSpawn = new[] { new Vector3(600, 0, 0), new Vector3(-600, 0, 0), new Vector3(0, 320, 0), new Vector3(0, -320, 0) };
			Ship ship = monster.AddComponent<Ship>();
			ship.speed = 4;
			monster.AddComponent<PlayerBoundary>();
			Trigger<CircleCollider2D>(monster, 0.5f);
			GameObject sprite = Build.Child(monster, "Sprite");
			sprite.AddComponent<SpriteRenderer>();
			sprite.AddComponent<Animator>();
			sprite.AddComponent<MonsterAnimationController>();
			ship.missileSpawnPoint = Build.Child(monster, "Muzzle");
			ship.missileSpawnPoint.transform.localPosition = new Vector3(0, 1f, 0);
			// MONSTER_TYPE values must run 0 to 5 without repeats: a repeat overwrites a slot and
			// leaves another null, and a larger value throws IndexOutOfRangeException.
			monsters[(int)type] = monster;
			// Scaled last, so the children keep the local values written above: one local unit is
			// 60 pixels, the trigger radius 0.5 is 30 px and the muzzle sits 60 px up.
			monster.transform.localScale = Vector3.one * 60 * Px;
			return ship;
		}

		// ---- pickups ----

		// A pickup: a trigger box and the animated child whose PowerUpLifeSpanAnimator removes it.
		static GameObject Pickup(GameObject pickup)
		{
			Trigger<BoxCollider2D>(pickup, 1f);
			GameObject anim = Build.Child(pickup, "Anim");
			anim.AddComponent<SpriteRenderer>();
			anim.AddComponent<Animator>();
			PowerUpLifeSpanAnimator life = anim.AddComponent<PowerUpLifeSpanAnimator>();
			// The root is removed along with the animated child.
			life.parentGO = pickup;
			life.lifeSpan = 10;
			return pickup;
		}

		static void Coin(GameObject popup)
		{
			GameObject coin = Build.Prefab("Coin");
			CoinView view = coin.AddComponent<CoinView>();
			view.startFadeTime = 2;
			view.score = popup;
			view.animatedCoin = Build.Child(coin, "Anim");
			view.animatedCoin.AddComponent<SpriteRenderer>();
			Trigger<CircleCollider2D>(coin, 0.5f);
		}

		// ---- the player ----

		static GameObject Player()
		{
			GameObject player = Engine.NewPrefab("Player");
			player.tag = "Player";
			GameObject body = Build.Child(player, "Body");
			body.AddComponent<SpriteRenderer>();
			body.AddComponent<Animator>();
			PlayerAnimatorView look = body.AddComponent<PlayerAnimatorView>();
			look.isIngame = true;
			look.tex = new Texture2D[25];
			PlayerView view = player.AddComponent<PlayerView>();
			view.target = Build.Child(player, "Target");
			view.superEffect = Build.Child(player, "SuperEffect", false);
			view.superEffect.AddComponent<SpriteRenderer>();
			// Seconds the player stays unhittable after a hit.
			player.AddComponent<Ship>().vulnerabilityLength = 1.5f;
			player.AddComponent<Rigidbody2D>();
			player.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1.4f);
			CircleCollider2D head = player.AddComponent<CircleCollider2D>();
			head.radius = 0.45f;
			head.offset = new Vector2(0, 1.5f);
			player.AddComponent<PlayerBoundary>();
			return player;
		}

		// ---- the round ----

		static void MainGameUI(GameObject player, GameObject[] monsters, GameObject[] powerUps)
		{
			GameObject main = Build.Prefab("MainGameUI");
			MainGameUIView view = main.AddComponent<MainGameUIView>();
			view.firstNight = Build.Child(main, "FirstNight");
			view.firstNight.AddComponent<SpriteRenderer>();
			view.secondNight = Build.Child(main, "SecondNight");
			// The second night starts fully transparent, under the first.
			view.secondNight.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			view.playerPlaceHolder = Build.Child(main, "PlayerPlaceHolder").transform;
			view.monsterPlaceHolder = Build.Child(main, "Monsters").transform;
			view.playerGO = player;
			view.monsterGO = monsters;
			// the on-screen stick, which PlayerView finds by its name
			view.joystickGO = Build.Child<CNJoystick>(main, "CNJoystickMovement").gameObject;
			// A hidden HP pickup that lives with the round: its mediator turns a continue (OnRessurectSignal)
			// into a full life (OnPowerUpHPSignal(MAX_LIFE)).
			view.PowerUpHPGO = Pickup(Build.Child(main, "PowerUpHP", false));
			view.PowerUpHPGO.AddComponent<PowerUpHPView>();
			view.powerUps = powerUps;
			view.maxEnemySpawn = 3;
			view.chaosTransitionSpeed = 0.05f;
			// The round's sounds: the effects in SFX_TYPE order on two sources, the loops, the music.
			AudioPlayerView sfx = Build.Child<AudioPlayerView>(main, "AudioPlayer");
			// Two sources, so one effect doesn't cut off another.
			sfx.audioSource = new[] { sfx.gameObject.AddComponent<AudioSource>(), sfx.gameObject.AddComponent<AudioSource>() };
			sfx.clips = Clips(typeof(SFX_TYPE));
			LoopSFXView loop = Build.Child<LoopSFXView>(main, "LoopSFX");
			loop.gameObject.AddComponent<AudioSource>();
			loop.clips = Clips(typeof(LOOP_SFX_TYPE));
			Build.Child<BGMPlayerView>(main, "BGMPlayer").gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "GameMusic" };
			// Scaled after all the children are added.
			main.transform.localScale = Vector3.one * Px;
		}

		static AudioClip[] Clips(System.Type enumType)
		{
			// Enum.GetNames lists the names in value order, so a clip's index equals its enum
			// value only while the values run 0, 1, 2 without gaps.
			return System.Array.ConvertAll(System.Enum.GetNames(enumType), n => new AudioClip { name = n });
		}

		// ---- the HUD ----

		static void UIHud(GameObject[] inventoryPowerUps, GameObject sparkle)
		{
			GameObject hud = Build.Prefab("UIHud");
			UIHudView view = hud.AddComponent<UIHudView>();

			GameObject top = Build.Child(hud, "Top");
			view.score = Label(top, "Score", "0");
			view.coinValue = Label(top, "Coins", "x0");
			view.hpValue = Label(top, "HP", "5 max");
			view.playerHP = Build.Child<UIProgressBar>(top, "HPBar");
			view.avatar = Build.Child<UISprite>(top, "Avatar");
			view.hearts = new GameObject[6];
			// Six hearts with only the first five active, which matches the "5 max" label.
			for (int i = 0; i < view.hearts.Length; i++)
				view.hearts[i] = Build.Child(top, "Heart" + i, i < 5);

			GameObject buttons = Build.Child(hud, "Buttons");
			view.powerUpButton = Build.Button(buttons, "StartPowerUp");
			view.powerUpButtonAnimator = view.powerUpButton.AddComponent<Animator>();
			view.powerUpButton.AddComponent<PowerUpButtonAnimationControllerView>();
			view.powerCost = Label(view.powerUpButton, "PowerCost");
			view.superGauge = Build.Child<UIProgressBar>(buttons, "SuperGauge");
			view.inventoryButtons = new InventoryButton[3];
			for (int i = 0; i < view.inventoryButtons.Length; i++)
			{
				// The slots start inactive.
				InventoryButton item = Build.Button(Build.Child(buttons, "Slot" + i, false), "Item").AddComponent<InventoryButton>();
				item.mother = view;
				view.inventoryButtons[i] = item;
			}
			view.PowerUpSpawn = inventoryPowerUps;

			GameObject bottom = Build.Child(hud, "Bottom");
			view.adsButton = Build.Button(bottom, "OnClickAds");
			view.hideHud = new[] { top, buttons, bottom };

			view.gameOverPage = Build.Child(hud, "GameOverPage", false);
			GameOverPage stats = Build.Child<GameOverPage>(view.gameOverPage, "Stats");
			stats.score = Label(stats.gameObject, "FinalScore");
			// One row of labels for each of the six monsters.
			stats.monsterType = new UILabel[6];
			stats.scoreType = new UILabel[6];
			for (int i = 0; i < stats.monsterType.Length; i++)
			{
				stats.monsterType[i] = Label(stats.gameObject, "Monster" + i);
				stats.scoreType[i] = Label(stats.gameObject, "Kills" + i);
			}
			stats.powerUpType = new UILabel[5];
			for (int i = 0; i < stats.powerUpType.Length; i++)
				stats.powerUpType[i] = Label(stats.gameObject, "PowerUps" + i);
			view.gameoverCoins = Label(view.gameOverPage, "GameOverCoins", "0");
			Build.Button(view.gameOverPage, "OnRetry");

			view.continuePage = Build.Child(hud, "ContinuePage", false);
			view.continueYesButton = Build.Button(view.continuePage, "OnRestart");
			view.yesResurrect = Label(view.continueYesButton, "YesPrice");
			view.yesResurrectShadow = Label(view.continueYesButton, "YesPriceShadow");
			view.continueAds = Build.Button(view.continuePage, "WatchAdsForFreeContinue");
			view.adTimerUI = Label(view.continueAds, "AdTimer");
			view.currentCoins = Label(view.continuePage, "CurrentCoins");

			view.pauseScreen = Build.Child(hud, "PauseScreen", false);
			view.controlButton = Build.Button(view.pauseScreen, "ToggleControl").GetComponent<UISprite>();
			view.backButtonPage = Build.Child(hud, "BackPage", false);
			view.rewardMessage = Build.Child(hud, "RewardMessage", false);
			view.savingBlock = Build.Child(hud, "SavingBlock", false);
			Label(view.savingBlock, "SavingLabel", "Saving score...");
			view.failSaveWindow = Build.Child(hud, "FailSaveWindow", false);
			Label(view.failSaveWindow, "FailSaveLabel", "Score not saved. Retry?");
			view.usernameSetupPage = Build.Child(hud, "UsernameSetup", false);
			view.username = Build.Child<UIInput>(view.usernameSetupPage, "Username");
			view.email = Build.Child<UIInput>(view.usernameSetupPage, "Email");
			view.bitcoinWallet = Build.Child<UIInput>(view.usernameSetupPage, "Wallet");
			view.requiredFieldMark = Build.Child(view.usernameSetupPage, "Required", false);
			view.fbButton = Build.Button(view.usernameSetupPage, "LoginFB");
			Label(view.fbButton, "FBLabel", "Facebook");

			view.achievementNotification = Build.Child<Animator>(hud, "AchievementToast");
			view.achievementNotification.gameObject.AddComponent<AchievementAnimatorScript>();
			view.achievementMessage = Label(view.achievementNotification.gameObject, "AchievementMessage");
			view.bitCoinAchievementNotification = Build.Child<Animator>(hud, "BitCoinToast");

			HitOverlayView overlay = Build.Child<HitOverlayView>(hud, "HitOverlay");
			overlay.hitOverlay = Build.Child(overlay.gameObject, "Red");
			overlay.hitOverlay.AddComponent<UISprite>();
			// An enabled NGUI tween plays at once, so it stays off until the hit runs it.
			overlay.hitOverlay.AddComponent<TweenColor>().enabled = false;

			// a touch leaves a sparkle on the HUD
			SparkleEffect touch = Build.Child<SparkleEffect>(hud, "TouchCamera");
			touch.cam = touch.gameObject.AddComponent<Camera>();
			touch.sparkle = sparkle;
			// Scaled last, like the other UI roots.
			hud.transform.localScale = Vector3.one * Px;
		}
	}
}
