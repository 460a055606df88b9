/*
 * Drives the game headlessly through the static Host and Engine. Each test starts the game with
 * Menu or Play, optionally setting ObscuredPrefs first, then feeds text commands such as "frames
 * N", "axis x y", "tilt", "key", "press" and "call Type.Method args", and asserts on the live
 * components it looks up by type. Quiet sets admin timings so the spawners place little or nothing
 * by themselves. The tests then place monsters, coins and pickups through AdminToolView's spawn
 * calls, with Spawn, Fire, Reach and Die as the shared steps. Timings in the comments below count
 * 0.02 s a step, the rate these tests' waits assume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using aswangapocalypse;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The in-game jobs, played from the menu's Play through the example's scenes and prefabs.
	/// </summary>
	public class GameTests : ConsoleLog
	{
		// ---- driving the game ----

		static void Do(params string[] lines)
		{
			// Lines run in order, so a later line sees what earlier ones set; for example, "axis 1
			// 0" before "frames 50" moves the player during those frames.
			foreach (string line in lines)
				Host.Command(line);
		}

		static T A<T>() where T : Component
		{
			// Only the type's short name, such as "PlayerView", is passed, so the namespace plays
			// no part in the lookup.
			return (T)Host.Active(typeof(T).Name);
		}

		static List<T> All<T>() where T : Component
		{
			// ToList takes a snapshot, so objects that later frames spawn or destroy do not change
			// a list already returned.
			return Engine.ActiveComponents(typeof(T)).Cast<T>().ToList();
		}

		/// <summary>
		/// Looked up again on each read, so it follows whichever PlayerView is active at that
		/// moment, for example the new one after Retry.
		/// </summary>
		static PlayerView Player { get { return A<PlayerView>(); } }
		static UIHudView Hud { get { return A<UIHudView>(); } }

		// The splash, then the menu; prefs set by the argument are in place before the menu reads them.
		static void Menu(Action prefs = null)
		{
			Host.Start(Host.GAME, null, Host.OfflineFolder);
			if (prefs != null)
				prefs();
			// The splash animation's end handler is called directly instead of waiting for its
			// clip; the 5 steps then let the menu start.
			Do("call AnimatorEndLoadLevel.LoadNextScene", "frames 5");
		}

		// The menu's Play.
		static void Play(Action prefs = null)
		{
			Menu(prefs);
			// Each call goes through Menu again, which lets a test call Play a second time to
			// begin anew with default prefs.
			Do("call MainMenuView.ClickPlay", "frames 5");
		}

		// Admin timings that keep the spawners quiet, so a test places what it needs with the admin
		// tool, which a debug build shows.
		static void Quiet()
		{
			// Set directly rather than through prefs, so it holds until a test sets it again; the
			// admin-tool test sets it to false after calling Quiet.
			AdminToolView.isDebug = true;
			// 1000 s is 50,000 steps, so coins and power-ups are put off far beyond the length of
			// these tests.
			foreach (string key in new[] { "minTimeDurationForCoin", "maxTimeDurationForCoin", "minTimeDurationForPowerUps", "maxTimeDurationForPowerUps", "startTimeHPPowerUp" })
				ObscuredPrefs.SetFloat(key, 1000);
			// A cap of 0 keeps the monster spawner idle, while AdminToolView.ClickSpawnEnemy can
			// still add monsters, which Spawn relies on.
			ObscuredPrefs.SetFloat("maxEnemyCount", 0);
		}

		// An admin-tool enemy, waited for until it has taken its place and faces the player.
		static MonsterView Spawn(int index)
		{
			Do("call AdminToolView.ClickSpawnEnemy " + index);
			// Relies on the monster just placed being the last one in the list.
			MonsterView monster = All<MonsterView>().Last();
			// Steps until the monster leaves SetPositionStateFacingPlayer, for at most 600 steps
			// (12 s); if it never does, the loop just ends and the monster is returned anyway.
			for (int i = 0; i < 600 && monster.aiState is SetPositionStateFacingPlayer; i++)
				Engine.Step(1);
			// Two more steps come before returning, so the caller acts after the following state
			// has run.
			Engine.Step(2);
			return monster;
		}

		// The attack clip's event: the monster fires.
		static void Fire(MonsterView monster)
		{
			// Calls the attack clip's event handler on the child controller, so the shot comes at
			// once without waiting for the animation.
			monster.GetComponentInChildren<MonsterAnimationController>().BulletSpawn();
		}

		// Steers the player by the joystick onto target until it is taken (or 8 s pass).
		static void Reach(GameObject target)
		{
			// Stops when the target is destroyed (the == null check), when its Collider2D is
			// turned off (taken as picked up), or after 400 steps.
			for (int i = 0; i < 400 && target != null && target.GetComponent<Collider2D>().enabled; i++)
			{
				// Recomputed each step so the player homes in even if the target moves; normalized
				// gives a zero vector once they overlap, which centres the stick.
				Vector3 direction = (target.transform.position - Player.transform.position).normalized;
				// InvariantCulture always writes a dot as the decimal mark, as in "axis 0.6 0.8",
				// whatever the current culture.
				Host.Command(string.Format(System.Globalization.CultureInfo.InvariantCulture, "axis {0} {1}", direction.x, direction.y));
				Engine.Step(1);
			}
			// Centres the stick so later frames do not keep moving the player.
			Do("axis 0 0");
		}

		// Hit by a Fred's shots (the admin tool places one when none is left) until dead, then the 1.5 s to
		// the game-over page.
		static void Die()
		{
			// At most 10 shots. Each round fires a living ROAMING_SHOOT monster, or places one if
			// none is left, so the loop still works after earlier monsters were killed.
			for (int i = 0; i < 10 && !Player.player.isDead; i++)
			{
				Fire(All<MonsterView>().FirstOrDefault(m => m.life > 0 && m.monsterType == MONSTER_TYPE.ROAMING_SHOOT) ?? Spawn(0));
				// 150 steps (3 s) let the shot land and outlast the 1.5 s without harm after a
				// hit, so every shot can cost a life.
				Engine.Step(150);
			}
			// 1.5 s is 75 steps, so these 80 steps leave a margin of 5.
			Engine.Step(80);
		}

		static Transform Find(string name)
		{
			return GameObject.Find(name).transform;
		}

		// ---- the jobs ----

		[Fact]
		public void RoundStartsWithTheSuitsBonusesAndRetryResetsIt()
		{
			// a debug build, for the admin tool's enemy that kills the player
			Play(() => { AdminToolView.isDebug = true; ObscuredPrefs.SetInt("currentEquipped", 9); ObscuredPrefs.SetInt("InventoryCoins", 30); });
			Assert.Equal(5, (int)Player.player.life);
			Assert.Equal(6f, UIHudView.superTimer);
			Assert.Equal("x30", Hud.coinValue.text);
			Assert.Equal("5 max", Hud.hpValue.text);
			Assert.Equal(5, Hud.hearts.Count(h => h.activeSelf));
			Do("frames 60");
			// Without Quiet the default spawner runs, and 60 steps (1.2 s) are enough for it to
			// bring in a monster.
			Assert.NotEmpty(All<MonsterView>());

			// After 1000 steps the cooldown's end and StartPowerUp are called directly; the first
			// super costs nothing, so the HUD then shows the next cost, 25.
			Do("frames 1000", "call PowerUpButtonAnimationControllerView.OnEndCoolDown", "call UIHudView.StartPowerUp");
			// Super halves the attack rate factor, and Retry has to put it back to 1.
			Assert.Equal(0.5f, Utilities.attackRateFactor);
			Assert.Equal("COST : 25", Hud.powerCost.text);
			// Retry is on the game-over page
			Die();
			// OnClickNo declines the continue and leads to the game-over page, whose Retry starts
			// a new round; 3 steps let that round build.
			Do("call UIHudView.OnClickNo", "call UIHudView.OnRetry", "frames 3");
			// Single checks that Retry replaced the round's UI and player rather than adding a
			// second copy.
			Assert.Single(All<MainGameUIView>());
			Assert.Single(All<PlayerView>());
			Assert.Empty(All<MonsterView>());
			// Static values such as Utilities.attackRateFactor have to be reset along with the
			// HUD, the super state, the score and life.
			Assert.Equal(1f, Utilities.attackRateFactor);
			Assert.Equal("COST : 0", Hud.powerCost.text);
			Assert.Equal(0, (int)Player.player.isSuperMode);
			Assert.Equal("0", Hud.score.text);
			Assert.Equal(5, (int)Player.player.life);
			Do("frames 60");
			Assert.NotEmpty(All<MonsterView>());
			NoExceptionLogged();
		}

		[Fact]
		public void SpawnersFollowTheAdminTimingsAndRampUp()
		{
			// Every spawner wait is 1 or 2 s and the monster cap is 2, so 250 steps (5 s) give
			// counts that can be checked.
			Play(() =>
			{
				foreach (string key in new[] { "minTimeDurationForCoin", "maxTimeDurationForCoin", "minTimeDurationForMonster", "maxTimeDurationForMonster" })
					ObscuredPrefs.SetFloat(key, 1);
				ObscuredPrefs.SetFloat("maxEnemyCount", 2);
				ObscuredPrefs.SetFloat("startTimeHPPowerUp", 2);
				ObscuredPrefs.SetFloat("minTimeDurationForPowerUps", 2);
				ObscuredPrefs.SetFloat("maxTimeDurationForPowerUps", 2);
			});
			Do("frames 250");
			// The cap holds monsters at 2 even though one is due every 1 s.
			Assert.Equal(2, All<MonsterView>().Count);
			// With a coin every 1 s over 5 s, 4 or 5 are present; the range allows for the step on
			// which the first one appears.
			Assert.InRange(All<CoinView>().Count, 4, 5);
			// The HP power-up first comes at 2 s. The other power-ups come every 2 s, so two of
			// them are on the field, explosions and slows together.
			Assert.Single(All<PowerUpHPView>());
			Assert.Equal(2, All<PowerUpExplosionView>().Count + All<PowerUpSlowView>().Count);

			// the default timings: after 30 s one more monster, shorter waits, a cactus, the night
			Play();
			Do("frames 1550");
			MainGameUIView round = A<MainGameUIView>();
			Assert.Equal(4, round.maxEnemyCount);
			Assert.Equal(2.5f, round.minTimeDurationForMonster);
			MonsterView cactus = All<MonsterView>().Single(m => m.monsterType == MONSTER_TYPE.CACTUS);
			// The cactus stands at the spawn point in cactusSpawn that its direction selects.
			Assert.Equal(cactus.cactusSpawn[(int)cactus.cactusDirection], cactus.transform.localPosition);
			// The first night sprite has faded fully out and the second fully in.
			Assert.True(round.firstNight.GetComponent<SpriteRenderer>().color.a <= 0);
			Assert.True(round.secondNight.GetComponent<SpriteRenderer>().color.a >= 1);
			Assert.Equal(0.5f, Utilities.attackRateFactor);
			NoExceptionLogged();
		}

		[Fact]
		public void PlayerMovesByJoystickOrTiltWithinThePlayArea()
		{
			// Quiet keeps monsters from coming in, so nothing else moves or hits the player.
			Play(Quiet);
			Transform player = Player.transform;
			Do("axis 1 0", "frames 50");
			// 50 steps (1 s) of full right stick from x 0 end between 280 and 300.
			Assert.InRange(player.localPosition.x, 280f, 300f);
			Do("axis 0 1", "frames 150");
			// After 150 steps up, 50 more steps change y by less than the one-decimal precision,
			// so the play area's top edge holds the player between y 200 and 215.
			float top = player.localPosition.y;
			Do("frames 50");
			Assert.Equal(top, player.localPosition.y, 1);
			Assert.InRange(top, 200f, 215f);

			// The stick is centred before pausing. ToggleControl, called while paused, switches to
			// tilt and saves isUsingGyro as 1.
			Do("axis 0 0", "call UIHudView.ClickPause", "call UIHudView.ToggleControl");
			Assert.Equal("mtion-sensor", Hud.controlButton.spriteName);
			Assert.Equal(1f, ObscuredPrefs.GetFloat("isUsingGyro"));
			// After the unpause the stick is still held right, yet tilt -1 carries the player left
			// to -80..-60, so with the gyro on the tilt steers, not the stick.
			Do("call UIHudView.ClickPause", "axis 1 0", "tilt -1 0", "frames 50");
			Assert.InRange(player.localPosition.x, -80f, -60f);
			NoExceptionLogged();
		}

		[Fact]
		public void MonstersTakeTheirPlaceShootAndKillEachOther()
		{
			Play(Quiet);
			// Both come from Spawn(0), so both are ROAMING_SHOOT monsters, one of which shoots the
			// other.
			MonsterView shooter = Spawn(0), target = Spawn(0);
			// The Vector4 holds the x range in x and y and the y range in z and w, for the screen
			// shrunk by enemyWidth - 40.
			Vector4 inside = Utilities.GetBoundaryRectInsideScreen(Utilities.enemyWidth - 40);
			Assert.InRange(target.transform.localPosition.x, inside.x, inside.y);
			Assert.InRange(target.transform.localPosition.y, inside.z, inside.w);
			Assert.IsType<StayShootStateFacingPlayer>(target.aiState);

			// the shooter, its target further on, then the player behind it
			shooter.transform.localPosition = new Vector3(-500, 0, 0);
			target.transform.localPosition = new Vector3(200, 0, 0);
			// The player runs right for 78 steps, past the target, and one still step follows
			// before the shot.
			Do("axis 1 0", "frames 78", "axis 0 0", "frames 1");
			Fire(shooter);
			Do("frames 80");
			// The death counts as one ROAMING_SHOOT kill, scores 1 and advances WEED_WHACKER and
			// FRED_SLAYER, even though another monster fired.
			Assert.True(target.isDead);
			Assert.Equal("Monsters", Find("EnemyExplosion(Clone)").parent.name);
			Assert.Equal(1, MonsterView.enemyKilled[(int)MONSTER_TYPE.ROAMING_SHOOT]);
			Assert.Equal("1", Hud.score.text);
			IAchievementManager achievements = A<PlayerMediator>().achievementManager;
			Assert.Equal(1, achievements.GetAchievementDataByIndex((int)AchievementType.WEED_WHACKER).currentCount);
			Assert.Equal(1, achievements.GetAchievementDataByIndex((int)AchievementType.FRED_SLAYER).currentCount);
			// The coin drops at the target's x, 200, checked to precision 0.
			Assert.Equal(200, A<CoinView>().transform.localPosition.x, 0);
			Assert.Equal(5, (int)Player.player.life);
			Do("frames 60");
			// 60 steps (1.2 s) after its death the target is destroyed, which the == null check
			// detects.
			Assert.True(target == null);

			// the other shots: three seeds, a laser that fires and goes, Richard's two balls
			Fire(Spawn(2));
			// Index 2's shot is a single Spread object that holds three BulletViews.
			Assert.Equal(3, Find("Spread(Clone)").GetComponentsInChildren<BulletView>().Length);
			MonsterView eugene = Spawn(3);
			// Index 3's laser object already exists once the monster is placed, before any shot.
			LaserBulletView laser = A<LaserBulletView>();
			Fire(eugene);
			Do("frames 10");
			// 10 steps after the shot, shootLaser is set on the laser's animator; 50 steps later
			// the laser is gone.
			Assert.True(laser.animator.GetBool("shootLaser"));
			Do("frames 50");
			Assert.True(laser == null);
			// Richard's shot, from just below the player far from the centre, flies at the player
			MonsterView richard = Spawn(4);
			// 60 units below the player, so the shot has to fly up toward the player.
			richard.transform.localPosition = Player.transform.localPosition + new Vector3(0, -60, 0);
			Fire(richard);
			Vector3 shot = Find("RichardShot(Clone)").position;
			Do("frames 2");
			Vector3 flown = Find("RichardShot(Clone)").position - shot;
			// The dot of the two unit vectors rounds to 1 at 4 places, so in 2 steps the shot
			// moved along the line from its start to the player.
			Assert.Equal(1f, Vector3.Dot(flown.normalized, (Player.transform.position - shot).normalized), 4);
			Assert.Equal(2, A<RichardBulletView>().bullets.Count(b => b != null));
			NoExceptionLogged();
		}

		[Fact]
		public void HitsCostLifeWithAShortInvulnerabilityUntilDeath()
		{
			// 20 coins is less than the first continue's 100, so Yes stays off once the player is
			// dead.
			Play(() => { Quiet(); ObscuredPrefs.SetInt("InventoryCoins", 20); });
			MonsterView monster = Spawn(0);
			Fire(monster);
			// The 150 steps let the shot land. Life goes from 5 to 4, and the text, the bar (4 of
			// 5 is 0.8), the hearts and the avatar all follow.
			Do("frames 150");
			Assert.Equal(4, (int)Player.player.life);
			Assert.Equal("4", Hud.hpValue.text);
			Assert.Equal(0.8f, Hud.playerHP.value, 3);
			Assert.Equal(4, Hud.hearts.Count(h => h.activeSelf));
			Assert.Equal("4", Hud.avatar.spriteName);
			Assert.True(A<HitOverlayView>().hitOverlay.GetComponent<TweenColor>().enabled);
			Assert.True(Player.GetComponentInChildren<Animator>().GetBool("isHit"));
			Assert.Contains("HIT_PLAYER", A<AudioPlayerView>().audioSource.SelectMany(a => a.Played));

			// a second shot within the 1.5 s after a hit costs nothing
			Do("call PlayerAnimatorView.ResetHit");
			Fire(monster);
			Do("frames 40");
			Fire(monster);
			Do("frames 100");
			// Both shots are used up, even though the second did no harm.
			Assert.Empty(All<BulletView>());
			Assert.Equal(3, (int)Player.player.life);

			// Die fires this same monster until the player is dead; the game over then removes it.
			Die();
			Assert.True(Player.player.isDead);
			Assert.Equal("Dead", Hud.hpValue.text);
			Assert.True(Hud.gameOverPage.activeSelf);
			Assert.True(Hud.continuePage.activeSelf);
			Assert.False(Hud.continueYesButton.GetComponent<BoxCollider>().enabled);
			Assert.Equal("x0", Find("Kills0").GetComponent<UILabel>().text);
			Assert.True(monster == null);

			// the game over switched the stick off; Retry's round has its own
			Do("call UIHudView.OnRetry", "frames 3", "axis 1 0.25", "frames 63");
			Assert.True(Player.transform.localPosition.x > 300);
			NoExceptionLogged();
		}

		[Fact]
		public void SuperModeComesAfterItsCooldownCostsCoinsAndProtects()
		{
			// 40 coins pay the first super (0) and the second (25).
			Play(() => { Quiet(); ObscuredPrefs.SetInt("InventoryCoins", 40); });
			MonsterView monster = Spawn(0);
			Collider button = Hud.powerUpButton.GetComponent<Collider>();
			// The button stays off until the cooldown animation's OnEndCoolDown, which is called
			// directly here.
			Assert.False(button.enabled);
			Do("call PowerUpButtonAnimationControllerView.OnEndCoolDown");
			Assert.True(button.enabled);
			Assert.True(Hud.powerUpButtonAnimator.GetBool("isFullWithCoin"));

			Do("call UIHudView.StartPowerUp");
			Assert.False(button.enabled);
			Assert.True(Hud.powerUpButtonAnimator.GetBool("isCoolingDown"));
			Assert.Equal("COST : 25", Hud.powerCost.text);
			Assert.Equal(1, (int)Player.player.isSuperMode);
			Assert.True(Player.superEffect.activeSelf);
			// Super widens the player's CircleCollider2D to radius 2.4; it drops back to 0.45 when
			// super ends.
			Assert.Equal(2.4f, Player.GetComponent<CircleCollider2D>().radius);
			Fire(monster);
			Do("frames 100");
			Assert.Empty(All<BulletView>());
			Assert.Equal(5, (int)Player.player.life);

			// after the 5 s of super, the cooldown's end, then the second use costs 25
			Do("frames 200");
			Assert.Equal(0, (int)Player.player.isSuperMode);
			Assert.Equal(0.45f, Player.GetComponent<CircleCollider2D>().radius);
			int coins = Player.player.coins;
			// The second use takes 25 coins and raises the shown next cost to 50.
			Do("call PowerUpButtonAnimationControllerView.OnEndCoolDown", "call UIHudView.StartPowerUp");
			Assert.Equal(coins - 25, (int)Player.player.coins);
			Assert.Equal("COST : 50", Hud.powerCost.text);
			NoExceptionLogged();
		}

		[Fact]
		public void PickupsGiveCoinsLifeABlastAndSlowTimeThenExpire()
		{
			Play(Quiet);
			// Coins are read before the pickup, so the expected values are relative to whatever
			// the suit or prefs gave.
			int coins = Player.player.coins;
			Do("call AdminToolView.ClickSpawnCoin");
			Reach(All<CoinView>().Last().gameObject);
			Assert.Equal(coins + 1, (int)Player.player.coins);
			Assert.Equal("x" + (coins + 1), Hud.coinValue.text);

			MonsterView first = Spawn(0), second = Spawn(1);
			Fire(first);
			// The hit drops life to 4; the HP pickup then brings it back to 5 and fills the bar.
			Do("frames 150", "call AdminToolView.ClickSpawnHpPowerUp");
			Assert.Equal(4, (int)Player.player.life);
			Reach(A<PowerUpHPView>().gameObject);
			Assert.Equal(5, (int)Player.player.life);
			Assert.Equal(1f, Hud.playerHP.value, 3);

			// the bomb's blast kills the monsters in view, not one still coming in
			Do("call AdminToolView.ClickSpawnEnemy 0", "call AdminToolView.ClickSpawnPowerUp 0");
			MonsterView coming = All<MonsterView>().Last();
			A<PowerUpExplosionView>().transform.position = Player.transform.position;
			Do("frames 2");
			Assert.True(first.isDead && second.isDead);
			Assert.False(coming.isDead);
			IAchievementManager achievements = A<PlayerMediator>().achievementManager;
			Assert.Contains("GET_BOMB_UP", A<AudioPlayerView>().audioSource.SelectMany(a => a.Played));
			Assert.Equal(1, achievements.GetAchievementDataByIndex((int)AchievementType.DEMOLITION_TIME).currentCount);
			Do("frames 60");
			// 3 is 1 for the Fred plus 2 for the index-1 monster, whose kill shows a "+2" popup in
			// SmallScriptsDoTheirOneThing.
			Assert.Equal("3", Hud.score.text);
			Assert.Empty(All<PowerUpExplosionView>());

			Do("call AdminToolView.ClickSpawnPowerUp 1");
			Reach(A<PowerUpSlowView>().gameObject);
			// The slow pickup halves speedFactor and shows the fog; 500 steps (10 s) later the
			// factor is back to 1 and the pickup is gone.
			Assert.Equal(0.5f, Utilities.speedFactor);
			Assert.True(A<PowerUpSlowView>().fog.activeSelf);
			Assert.Contains("SLOW", A<LoopSFXView>().GetComponent<AudioSource>().Played);
			Assert.Equal(1, achievements.GetAchievementDataByIndex((int)AchievementType.MORNING_RUSH).currentCount);
			Do("frames 500");
			Assert.Equal(1f, Utilities.speedFactor);
			Assert.Empty(All<PowerUpSlowView>());

			// an untaken coin goes after its 5 s; a pickup's clip ends its 10 s with OnDisappear
			Do("call AdminToolView.ClickSpawnCoin", "call AdminToolView.ClickSpawnHpPowerUp", "frames 260");
			Assert.Empty(All<CoinView>());
			Do("frames 260");
			Assert.Contains("isDisappearing", A<PowerUpLifeSpanAnimator>().GetComponent<Animator>().Triggers);
			Do("call PowerUpLifeSpanAnimator.OnDisappear", "frames 1");
			Assert.Empty(All<PowerUpHPView>());
			NoExceptionLogged();
		}

		[Fact]
		public void ContinuesGetDearerThenTheResultIsSavedAndShownInTheMenu()
		{
			// 1200 coins cover the 100 continue, and the 1000 one is taken by ad, but the 2500 one
			// is out of reach, so the third Yes is off.
			Play(() => { Quiet(); ObscuredPrefs.SetInt("InventoryCoins", 1200); });
			// One kill makes the score 1, which is later saved as the best score.
			Spawn(0).HitMonster(true);
			Do("frames 60");
			int coins = Player.player.coins;
			Die();
			Assert.Equal("YES 100", Hud.yesResurrect.text);
			Assert.True(Hud.continueYesButton.GetComponent<BoxCollider>().enabled);
			// OnRestart false pays for the continue in coins: 100 off, full life back, both pages
			// closed.
			Do("call UIHudView.OnRestart false", "frames 1");
			Assert.Equal(coins - 100, (int)Player.player.coins);
			Assert.Equal(5, (int)Player.player.life);
			Assert.Equal("5 max", Hud.hpValue.text);
			Assert.False(Hud.gameOverPage.activeSelf || Hud.continuePage.activeSelf);

			Die();
			Assert.Equal("YES 1000", Hud.yesResurrect.text);
			// The ad continue revives the player without coins, yet the price still rises, to 2500
			// for the next death.
			Do("call UIHudView.WatchAdsForFreeContinue", "frames 1");
			Assert.Equal(coins - 100, (int)Player.player.coins);
			Assert.False(Player.player.isDead);

			Die();
			Assert.Equal("YES 2500", Hud.yesResurrect.text);
			Assert.False(Hud.continueYesButton.GetComponent<BoxCollider>().enabled);
			Do("call UIHudView.OnClickNo", "frames 1");
			Assert.False(Hud.continuePage.activeSelf);
			Assert.True(Hud.gameOverPage.activeSelf);
			Assert.Equal("1", Find("FinalScore").GetComponent<UILabel>().text);
			// Declining the last continue writes bestScore, InventoryCoins and m0 to the prefs.
			Assert.Equal(1f, ObscuredPrefs.GetFloat("bestScore"));
			Assert.Equal(coins - 100, ObscuredPrefs.GetInt("InventoryCoins"));
			Assert.Equal(1, ObscuredPrefs.GetInt("m0"));

			Do("call UIHudView.OnMainMenu", "frames 5");
			Assert.Single(All<MainMenuView>());
			Assert.Equal("1", Find("BestScore").GetComponent<UILabel>().text);
			// "n0" formats with group separators of the current culture; in en-US, 1100 shows as
			// "1,100".
			Assert.Equal((coins - 100).ToString("n0"), Find("CurrentCoin").GetComponent<UILabel>().text);
			NoExceptionLogged();
		}

		[Fact]
		public void PauseFreezesAndHidesThePlayAndEscapeOpensTheBackPage()
		{
			Play(Quiet);
			MonsterView monster = Spawn(0);
			// The stick is still held right when the pause starts, so any movement during the
			// pause would show.
			Do("axis 1 0", "frames 5", "call UIHudView.ClickPause");
			Vector3 player = Player.transform.localPosition, enemy = monster.transform.localPosition;
			Assert.True(Hud.pauseScreen.activeSelf);
			Assert.False(Hud.hideHud[0].activeSelf);
			// Pause hides the player by scaling its first child to zero and switches off its
			// BoxCollider2D.
			Assert.Equal(Vector3.zero, Player.transform.GetChild(0).localScale);
			Assert.False(Player.GetComponent<BoxCollider2D>().enabled);
			// Escape while paused does not open the back page, and 100 steps with the stick held
			// leave the player where it was.
			Do("key Escape", "frames 100");
			Assert.False(Hud.backButtonPage.activeSelf);
			Assert.Equal(player, Player.transform.localPosition);
			Fire(monster);
			Do("frames 100");
			Assert.Equal(enemy, monster.transform.localPosition);
			// The shot fired during the pause still exists 100 steps later, since nothing moves.
			Assert.Single(All<BulletView>());

			// Unpausing restores timeScale 1, the HUD and the child's scale; only after that does
			// the stick move the player again.
			Do("call UIHudView.ClickPause", "frames 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Hud.hideHud[0].activeSelf);
			Assert.Equal(Vector3.one, Player.transform.GetChild(0).localScale);
			Assert.Equal(player, Player.transform.localPosition);
			Do("axis 1 0", "frames 5");
			Assert.NotEqual(player, Player.transform.localPosition);

			// Escape during play opens the back page and stops time; No closes it and sets
			// timeScale back to 1.
			Do("key Escape", "frames 1");
			Assert.True(Hud.backButtonPage.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Do("call UIHudView.OnClickNo", "frames 1");
			Assert.False(Hud.backButtonPage.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Hud.hideHud[0].activeSelf);
			NoExceptionLogged();
		}

		[Fact]
		public void AdminToolOpensInADebugBuildAppliesAndSavesValuesAndSpawns()
		{
			// a release build: the HUD draws no button, and the panel with its buttons stays hidden
			Play(() => { Quiet(); AdminToolView.isDebug = false; });
			Do("press ADMIN TOOL", "call AdminToolView.ClickSpawnEnemy 4", "frames 1");
			Assert.False(A<AdminToolView>().panel.activeInHierarchy);
			// In the release build the spawn call placed no monster.
			Assert.Empty(All<MonsterView>());

			// a debug build: the HUD's button makes the tool again, with its panel shown
			AdminToolView.isDebug = true;
			Do("press ADMIN TOOL", "frames 1");
			AdminToolView admin = A<AdminToolView>();
			Assert.True(admin.panel.activeInHierarchy);
			// The tool is a clone of the DataPrefs prefab.
			Assert.Equal("DataPrefs(Clone)", admin.name);
			// Input 17 is the one that ClickSetData saves as playerSpeedJoystick; it shows 20 by
			// default.
			Assert.Equal("20", admin.inputs[17].value);

			// apply: the joystick's speed doubles, and the bar is filled
			admin.inputs[17].value = "40";
			// At speed 40, 50 steps right end at x 570..590, about double the 280..300 of the
			// movement test.
			Do("call AdminToolView.ClickSetData", "axis 1 0", "frames 50", "axis 0 0");
			Assert.Equal(40f, ObscuredPrefs.GetFloat("playerSpeedJoystick"));
			Assert.InRange(Player.transform.localPosition.x, 570f, 590f);
			Assert.Equal(1f, Hud.playerHP.value);

			// save: every view writes what it runs with, which the panel then shows
			Do("call AdminToolView.ClickSaveData");
			Assert.Equal(5f, ObscuredPrefs.GetFloat("playerLife"));
			Assert.Equal(1000f, ObscuredPrefs.GetFloat("minTimeDurationForCoin"));
			Assert.Equal("0", admin.inputs[2].value);

			Do("call AdminToolView.ClickSpawnEnemy 4", "call AdminToolView.ClickSpawnPowerUp 1", "call AdminToolView.ClickSpawnHpPowerUp", "call AdminToolView.ClickSpawnCoin", "frames 1");
			// ClickSpawnEnemy 4 places a RICHARD.
			Assert.Equal(MONSTER_TYPE.RICHARD, A<MonsterView>().monsterType);
			Assert.Single(All<PowerUpSlowView>());
			Assert.Single(All<PowerUpHPView>());
			Assert.NotEmpty(All<CoinView>());
			NoExceptionLogged();
		}

		[Fact]
		public void SuitInventoryButtonsDropTheirPickupsOnThePlayer()
		{
			Play(() => { Quiet(); ObscuredPrefs.SetInt("currentEquipped", 18); });
			// Suit 18 gives three shown inventory buttons: one time item and two life items.
			Assert.Equal(new[] { "time-icon", "life-icon", "life-icon" }, Hud.inventoryButtons.Select(b => b.GetComponent<UISprite>().spriteName));
			Assert.True(Hud.inventoryButtons.All(b => b.gameObject.activeInHierarchy));

			// The first call drops the time item, whose slow sets speedFactor to 0.5, and 12 steps
			// later that button is hidden.
			Do("call InventoryButton.ActivatePowerUp", "frames 12");
			Assert.Equal(0.5f, Utilities.speedFactor);
			Assert.False(Hud.inventoryButtons[0].gameObject.activeInHierarchy);

			// the life item waits until a life is lost, and gives one back
			Do("call InventoryButton.ActivatePowerUp", "frames 3");
			// The second call leaves the life button [1] shown, since life is still full.
			Assert.True(Hud.inventoryButtons[1].gameObject.activeInHierarchy);
			MonsterView monster = Spawn(0);
			Fire(monster);
			// The two shots are 200 steps (4 s) apart, each past the 1.5 s without harm, so life
			// falls to 3; the life item then gives one back.
			Do("frames 200");
			Fire(monster);
			Do("frames 200");
			Assert.Equal(3, (int)Player.player.life);
			Do("call InventoryButton.ActivatePowerUp", "frames 12");
			Assert.Equal(4, (int)Player.player.life);
			Assert.False(Hud.inventoryButtons[1].gameObject.activeInHierarchy);
			NoExceptionLogged();
		}

		[Fact]
		public void SmallScriptsDoTheirOneThing()
		{
			Menu(Quiet);
			DisableOnFinishAnimation chest = A<MainMenuView>().achievementView.treasureChest.GetComponent<DisableOnFinishAnimation>();
			bool ended = false;
			// The chest's end event is hooked so the test can see it raised.
			chest.OnEndAnim += () => ended = true;
			// The chest's parent is shown first, since DisableFinishAnimation is to hide it.
			chest.transform.parent.gameObject.SetActive(true);
			Do("call DisableOnFinishAnimation.DisableFinishAnimation");
			Assert.False(chest.transform.parent.gameObject.activeSelf);
			Assert.True(ended);

			Do("call MainMenuView.ClickPlay", "frames 5");
			Spawn(1).HitMonster(true);
			Score popup = A<Score>();
			// Killing an index-1 monster shows a Score popup with the sprite "+2".
			Assert.Equal("+2", popup.mySprite.sprite.name);
			float y = popup.transform.localPosition.y;
			Do("call CutSceneSFXPlayer.PlaySFX", "frames 50");
			// The popup rises 50 units in 50 steps (1 s), checked to precision 0.
			Assert.Equal(y + 50, popup.transform.localPosition.y, 0);
			Assert.Equal(new[] { "Blast" }, A<CutSceneSFXPlayer>().audio.Played);
			Do("frames 2");
			// Two steps after its sound, the cut-scene player is gone.
			Assert.Empty(All<CutSceneSFXPlayer>());
			Do("frames 50");
			// The popup is destroyed within 102 steps of its appearing.
			Assert.True(popup == null);

			// The HUD's inventory power-up 2 is started directly; 12 steps later one
			// AnimatorOnEndDestroyer exists, and its end-of-clip call removes it in one step.
			Hud.ActivateInventoryPowerUp(2);
			Do("frames 12");
			Assert.Single(All<AnimatorOnEndDestroyer>());
			Do("call AnimatorOnEndDestroyer.DestroyAfterAnimation", "frames 1");
			Assert.Empty(All<AnimatorOnEndDestroyer>());

			// A click 90 pixels right of the centre of the 1280x720 screen puts a sparkle under
			// the HUD at world x 0.3; 25 steps later it is gone.
			Engine.SetMousePosition(new Vector3(640 + 90, 360, 0));
			Engine.PressMouseButton(0);
			Do("frames 1");
			Transform sparkle = Find("Sparkle(Clone)");
			Assert.Equal(Hud.transform, sparkle.parent);
			Assert.Equal(0.3f, sparkle.position.x, 3);
			Do("frames 25");
			Assert.True(sparkle == null);
			NoExceptionLogged();
		}

		// ---- the rules these jobs rest on ----

		[Fact]
		public void AKillAdvancesTheAchievementOfThatMonster()
		{
			Play(Quiet);
			IAchievementManager achievements = A<PlayerMediator>().achievementManager;
			// Index 2 and index 3 kills advance SUNNY_SLAYER and EUGENE_SLAYER by one each.
			Spawn(2).HitMonster(true);
			Spawn(3).HitMonster(true);
			Do("frames 2");
			AchievementData sunny = achievements.GetAchievementDataByIndex((int)AchievementType.SUNNY_SLAYER);
			AchievementData eugene = achievements.GetAchievementDataByIndex((int)AchievementType.EUGENE_SLAYER);
			Assert.StartsWith("Sunny Slayer", sunny.name);
			Assert.Equal(1, sunny.currentCount);
			Assert.StartsWith("Eugene Slayer", eugene.name);
			Assert.Equal(1, eugene.currentCount);
			NoExceptionLogged();
		}

		[Fact]
		public void MonstersFaceThePlayerTheyFindByItsTag()
		{
			Play(Quiet);
			// The player moves up-right for 30 steps, so the placed monster has to turn toward it
			// rather than toward the start.
			Do("axis 1 1", "frames 30", "axis 0 0");
			MonsterView placed = Spawn(0);
			Assert.IsType<StayShootStateFacingPlayer>(placed.aiState);
			Assert.True(placed.animator.GetBool("isAttacking"));
			// After the player moves down-left, a new monster is checked 3 steps after it is
			// placed, while it is still in SetPositionStateFacingPlayer.
			Do("axis -1 -1", "frames 60", "axis 0 0", "call AdminToolView.ClickSpawnEnemy 0", "frames 3");
			MonsterView coming = All<MonsterView>().Last();
			Assert.IsType<SetPositionStateFacingPlayer>(coming.aiState);
			foreach (MonsterView monster in new[] { placed, coming })
			{
				Vector3 toPlayer = (Player.transform.position - monster.transform.position).normalized;
				// Each monster's up vector points at the player: the dot of the unit vectors
				// rounds to 1 at two places.
				Assert.Equal(1f, Vector3.Dot(monster.transform.up, toPlayer), 2);
			}
			NoExceptionLogged();
		}

		[Fact]
		public void AMonsterMovesItsWayAndAStateItLeftChangesItNoMore()
		{
			Play(Quiet);
			MonsterView fred = Spawn(0);
			// DeadState serves as a still state, in which the monster must not move on its own.
			DeadState still = new DeadState();
			fred.ChangeAIState(still);
			Ship ship = fred.GetShipComponent();
			Vector3 at = fred.transform.localPosition;
			// Each call moves the monster speed times deltaTime on its own axis; for example,
			// speed 100 and a 0.02 s step move it 2 units right and 2 up.
			ship.MoveRight();
			ship.MoveUp();
			Assert.Equal(at.x + ship.speed * Time.deltaTime, fred.transform.localPosition.x, 3);
			Assert.Equal(at.y + ship.speed * Time.deltaTime, fred.transform.localPosition.y, 3);

			// each of these rethinks 10 to 19 s after it is entered and hands over to another state
			// (RunStateFacingPlayer every other time)
			foreach (IAIState left in new IAIState[] { new ChaseState(), new PatrolState(), new PatrolStateFacingPlayer(), new RunStateFacingPlayer() })
			{
				// Each state is entered and at once left for still. 1000 steps (20 s) outlast its
				// 10 to 19 s rethink, so if the left state's timer still ran, it would replace
				// still.
				fred.ChangeAIState(left);
				fred.ChangeAIState(still);
				Do("frames 1000");
				Assert.Same(still, fred.aiState);
			}
			NoExceptionLogged();
		}

		[Fact]
		public void TheBackPageKeepsTheContinuePriceAndLeavingItRestartsTime()
		{
			// 5000 coins pay every continue, so only the price matters here.
			Play(() => { Quiet(); ObscuredPrefs.SetInt("InventoryCoins", 5000); });
			Die();
			// A paid continue, then Escape opens the back page. After No and another death the
			// price is 1000, so the back page neither reset nor advanced the count.
			Do("call UIHudView.OnRestart false", "key Escape", "frames 1");
			Assert.True(Hud.backButtonPage.activeSelf);
			Do("call UIHudView.OnClickNo", "frames 1");
			Die();
			Assert.Equal("YES 1000", Hud.yesResurrect.text);

			// Leaving for the menu from the back page, which stopped time, has to restore
			// timeScale to 1.
			Do("call UIHudView.OnRestart false", "key Escape", "frames 1", "call UIHudView.OnMainMenu", "frames 5");
			Assert.Equal(1f, Time.timeScale);
			Do("call MainMenuView.ClickPlay", "frames 60");
			Assert.NotEmpty(All<CoinView>());
			NoExceptionLogged();
		}

		[Fact]
		public void ALaserGoesWhenItsMonsterIsHitOrTenSecondsAfterIt()
		{
			Play(Quiet);
			MonsterView eugene = Spawn(3);
			LaserBulletView laser = A<LaserBulletView>();
			// One hit removes the laser within a step and leaves the monster at life 2.
			eugene.HitMonster();
			Do("frames 1");
			Assert.True(laser == null);
			Assert.Equal(2, eugene.life);

			// hurt, it cannot fire; the lasers it keeps aiming do not pile up
			Do("frames 450");
			Assert.Single(All<LaserBulletView>());
			Do("frames 525");
			Assert.Single(All<LaserBulletView>());
			NoExceptionLogged();
		}

		[Fact]
		public void ASidewaysLaserHurtsThePlayerAndKillsAMonsterInItsWayOnceItFires()
		{
			Play(Quiet);
			MonsterView eugene = Spawn(3), crossing = Spawn(0);
			// Eugene at (-425, 30) aims at the player at (0, 0); Fred stands in the beam
			crossing.transform.localPosition = new Vector3(-200, 15, 0);
			Do("frames 10");
			// Before the shot the laser harms nobody; 10 steps after Fire the monster in the beam
			// is dead and the player has lost one life.
			Assert.False(crossing.isDead);
			Assert.Equal(5, (int)Player.player.life);
			Fire(eugene);
			Do("frames 10");
			Assert.True(crossing.isDead);
			Assert.Equal(4, (int)Player.player.life);
			NoExceptionLogged();
		}

		[Fact]
		public void SpikesPassCactiAndAWholeStageBombReachesOffScreen()
		{
			Play(() => { Quiet(); ObscuredPrefs.SetInt("currentEquipped", 23); });
			Do("axis 0 1", "frames 60", "axis 0 0");
			MonsterView left = Spawn(5), right = Spawn(5);
			right.cactusDirection = CACTUS_DIRECTION.RIGHT;
			Do("frames 160");
			// 160 steps after it is set to RIGHT, the second cactus stands at x -600.
			Assert.Equal(-600, right.transform.localPosition.x);
			Fire(left);
			Do("frames 150");
			// The left cactus's spike flew past x -620, beyond the cactus at -600, which keeps
			// life 2 while the player keeps 5.
			Assert.True(A<BulletView>().transform.localPosition.x < -620);
			Assert.Equal(2, right.life);
			Assert.Equal(5, (int)Player.player.life);

			Do("call AdminToolView.ClickSpawnEnemy 0", "call AdminToolView.ClickSpawnPowerUp 0");
			MonsterView coming = All<MonsterView>().Last();
			A<PowerUpExplosionView>().transform.position = Player.transform.position;
			Do("frames 2");
			// The new monster is not yet visible, yet the bomb kills it along with both cacti.
			Assert.False(coming.GetComponentInChildren<SpriteRenderer>().isVisible);
			Assert.True(coming.isDead && left.isDead && right.isDead);
			NoExceptionLogged();
		}
	}
}
