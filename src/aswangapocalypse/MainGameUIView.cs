/*
 * Runs a round of the main game: it spawns the player and then runs timed coroutines for monsters,
 * cactus monsters, HP and other power-ups, coins, the night fade, and difficulty ramps. Init loads
 * tuning values from AdminToolView slots, resets the global speed and attack factors, creates the
 * player and starts the coroutines by name, so that OnDisable can stop them by the same names. The
 * spawners first wait until the player exists, and they skip spawning while the player is dead.
 * Monster difficulty rises through maxEnemyCount and shorter spawn waits. Coins are not created
 * here: their positions go out through the instantiateCoin signal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using strange.extensions.implicitBind;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using System;
using DorvaRo.CommandLINE;

namespace aswangapocalypse
{
    public class MainGameUIView : View
    {
        public GameObject playerGO;
        public Transform playerPlaceHolder;
        public Transform monsterPlaceHolder;
        public GameObject[] monsterGO;
        public GameObject PowerUpHPGO;

        public GameObject[] powerUps;


        public GameObject joystickGO;

        public float startTimeHPPowerUp;
        bool playerCheck = false;
        public int maxEnemySpawn;
        public int maxEnemyCount;

        public float minTimeDurationForCoin;
        public float maxTimeDurationForCoin;

        public float minTimeDurationForMonster;
        public float maxTimeDurationForMonster;

        public float minTimeDurationForPowerUps;
        public float maxTimeDurationForPowerUps;

        public float powerUpIncreasingSpawnTimeMin;
        public float powerUpIncreasingSpawnTimeMax;

        public GameObject firstNight;
        public GameObject secondNight;

        PlayerView playerView;
        int monsterCounter = 0;
        bool stopCompuation = false;

        /// <summary>
        /// Slots 0–3 hold the direction number of a live cactus, or -1 when that direction is free.
        /// Slot 4 counts the live cacti.
        /// </summary>
        int[] cactusOnScreen ={-1,-1,-1,-1,0};
        public float chaosTransitionSpeed;
        bool isNormalMode = false;
        bool isChaosMode = false;

        /// <summary>
        /// This is the exclusive upper bound for random monster picks. It starts at 1, so only
        /// monsterGO[0] can spawn at first.
        /// </summary>
        int instantiateFactor = 1;
        /// <summary>
        /// MainGameUIMediator relays this signal to OnInstantiateCoinSignal.
        /// </summary>
        public Signal<Vector3> instantiateCoin = new Signal<Vector3>();



        internal void Init()
        {
            // GetGameData sets maxEnemyCount, but the next lines zero it again. The cap therefore
            // starts at 0 and grows only through MonsterTimer.
            GetGameData();
            Utilities.speedFactor = 1;
            Utilities.attackRateFactor = 1;
            playerCheck = true;
            maxEnemyCount=0;
            MonsterView.count = 0;
            GameObject player = Instantiate(playerGO);
            player.transform.parent = playerPlaceHolder;
            player.transform.localScale = new Vector3(44f, 44f, 1f);
            playerView = player.GetComponent<PlayerView>();
            // Coroutines are started by string so that the string-based StopCoroutine calls in
            // OnDisable can stop them; Unity's string stop only affects coroutines started by
            // name.
            StartCoroutine("InstantiateMonsters");

            StartCoroutine("InstantiateCactus");

            StartCoroutine("InstantiateHPPowerUp");
            StartCoroutine("InstantiatePowerUps");


            StartCoroutine("InstantiateCoins");

            StartCoroutine("NightTransition");

            StartCoroutine("MonsterTimer");
            StartCoroutine("PowerUpTimer");

            PowerUpSlowView.isBeingUsed = false;
        }


        IEnumerator MonsterTimer()
        {
            while (gameObject.activeSelf)
            {
                // Every 30 seconds the monster cap rises by one, and the spawn waits shrink while
                // the minimum wait is still at least 1. With waits of 2–4 seconds, they become
                // 1.5–3.5, then 1–3, then 0.5–2.5, and after that they stop shrinking.
                yield return new WaitForSeconds(30);

                maxEnemyCount++;

                if (minTimeDurationForMonster >= 1)
                {
                    minTimeDurationForMonster -= 0.5f;
                    maxTimeDurationForMonster -= 0.5f;
                }
            }
        }

        IEnumerator PowerUpTimer()
        {
            while (gameObject.activeSelf)
            {
                // Every 30–60 seconds both power-up waits grow by 5 seconds, so power-ups get
                // rarer as the round goes on.
                yield return new WaitForSeconds(UnityEngine.Random.Range(30f, 60));

                minTimeDurationForPowerUps += 5;
                maxTimeDurationForPowerUps += 5;
            }
        }

        IEnumerator InstantiateMonsters()
        {
            // The kill counters are cleared at the start of the round so that GameOverPage reports
            // only this round.
            ResetMonsterData();
            yield return new WaitForSeconds(1);
            while (playerView.GetPlayer() == null)
                yield return 0;

            while (playerCheck)
            {
                // The cap is checked once before each batch, so a batch that starts below
                // maxEnemyCount can push MonsterView.count past it.
                if (MonsterView.count < maxEnemyCount && !playerView.GetPlayer().isDead)
                {
                    // Integer Range excludes its upper bound, so each batch has 1 to
                    // maxEnemySpawn−1 monsters.
                    int count = UnityEngine.Random.Range(1, maxEnemySpawn);
                    for (int x = 0; x < count; x++)
                    {
                        int monsterIndex = UnityEngine.Random.Range(0, instantiateFactor);

                        SpawnMonster(monsterIndex);

                        // Spawning the highest index unlocked so far unlocks the next one. From
                        // factor 1, index 0 is always picked, so the factor becomes 2. After that,
                        // picking 1 raises it to 3, and so on.
                        if (monsterIndex == instantiateFactor - 1)
                        {
                            instantiateFactor++;
                        }
                        // Because the factor is capped at Length−1 and Range excludes it, random
                        // picks never reach the last prefab; InstantiateCactus spawns monsterGO[5]
                        // on its own.
                        if (instantiateFactor >= monsterGO.Length - 1)
                        {
                            instantiateFactor = monsterGO.Length - 1;
                        }


                        yield return new WaitForSeconds(UnityEngine.Random.Range(minTimeDurationForMonster, maxTimeDurationForMonster));
                    }
                    yield return 0;
                }
                yield return 0;
            }
        }

        void ResetMonsterData()
        {
            MonsterView.enemyKilled = new int[6];
            for (int i = 0; i < 4; i++)
            {
                MonsterView.enemyKilled[i] = 0;
                MonsterView.enemyKilled[i] = 0;
            }
        }

        public void SpawnMonster(int index)
        {
            GameObject monster = Instantiate(monsterGO[index]);
            monster.transform.parent = monsterPlaceHolder;
            // The spawn position comes from Utilities.RandomizePositionOutOfScreen with a value of
            // 350, and it is local to monsterPlaceHolder.
            monster.transform.localPosition = Utilities.RandomizePositionOutOfScreen(350);

            Debug.Log(monster.name);
        }

        IEnumerator InstantiateCactus()
        {
            // Cacti start appearing only after the first 30 seconds.
            yield return new WaitForSeconds(30);

            while (playerView.GetPlayer() == null)
                yield return 0;

            int direction = 0;
            while (playerCheck)
            {
                if (!playerView.GetPlayer().isDead)
                {
                    // Fewer than four live cacti means at least one direction slot is -1, which
                    // lets the retry loop below end.
                    if (cactusOnScreen[4] < 4)
                    {
                        // Each 30-second check has a 25% chance to place a cactus (values 0–24 out
                        // of 0–99).
                        if (UnityEngine.Random.Range(0, 100) < 25)
                        {
                            while (true)
                            {
                                direction = UnityEngine.Random.Range(0, 4);
                                if (cactusOnScreen[direction] == -1)
                                {
                                    cactusOnScreen[4]++;
                                    cactusOnScreen[direction] = direction;

                                    GameObject monster = Instantiate(monsterGO[5]);
                                    monster.transform.parent = monsterPlaceHolder;
                                    // Directions 0–3 map to LEFT, RIGHT, UP and DOWN.
                                    // OnDieCactusEvent frees the slot by casting the enum back to
                                    // int, so the enum values must match these numbers.
                                    switch (direction)
                                    {
                                        case 0:
                                            monster.GetComponent<MonsterView>().cactusDirection = CACTUS_DIRECTION.LEFT;
                                            break;
                                        case 1:
                                            monster.GetComponent<MonsterView>().cactusDirection = CACTUS_DIRECTION.RIGHT;
                                            break;
                                        case 2:
                                            monster.GetComponent<MonsterView>().cactusDirection = CACTUS_DIRECTION.UP;
                                            break;
                                        case 3:
                                            monster.GetComponent<MonsterView>().cactusDirection = CACTUS_DIRECTION.DOWN;
                                            break;
                                    }
                                    monster.GetComponent<MonsterView>().onDieCactus += OnDieCactusEvent;
                                    break;
                                }
                            }
                        }
                    }
                    // The 30-second wait happens only while the player is alive; while dead, the
                    // loop checks again each frame.
                    yield return new WaitForSeconds(30);
                }
                else
                    yield return 0;
            }
        }

        void OnDieCactusEvent(CACTUS_DIRECTION cd, MonsterView mv)
        {
            // The handler unsubscribes before freeing the slot and lowering the live count, so
            // each cactus releases its direction only once.
            mv.onDieCactus -= OnDieCactusEvent;
            cactusOnScreen[(int)cd] = -1;
            cactusOnScreen[4]--;
        }

        IEnumerator InstantiateCoins()
        {
            while (playerView.GetPlayer() == null)
                yield return 0;

            while (playerCheck)
            {
                if (!playerView.GetPlayer().isDead)
                {
                    SpawnCoin();
                }
                // The wait runs whether or not a coin was spawned, so coin timing continues while
                // the player is dead.
                yield return new WaitForSeconds(UnityEngine.Random.Range(minTimeDurationForCoin, maxTimeDurationForCoin));
            }
        }

        public void SpawnCoin()
        {
            // The rect's x and y are used as the horizontal range and z and w as the vertical
            // range; the margin passed in is 128.
            Vector4 rect = Utilities.GetBoundaryRectInsideScreen(128);
            instantiateCoin.Dispatch(new Vector3(UnityEngine.Random.Range(rect.x, rect.y), UnityEngine.Random.Range(rect.z, rect.w), 1));
        }
        IEnumerator InstantiateHPPowerUp()
        {
            // The HP interval grows after each spawn. With a start of 20 and an increase of 5–10,
            // the first HP comes after 20 seconds and the next after 25–30 seconds. While the
            // player is dead the interval does not grow.
            float startTime = startTimeHPPowerUp;
            while (playerView.GetPlayer() == null)
                yield return 0;

            while (playerCheck)
            {
                yield return new WaitForSeconds(startTime);

                yield return 0;

                if (!playerView.GetPlayer().isDead)
                {
                    SpawnHpPowerUp();
                    startTime += UnityEngine.Random.Range(powerUpIncreasingSpawnTimeMin, powerUpIncreasingSpawnTimeMax);
                }
            }

        }

        public void SpawnHpPowerUp()
        {
            // The prefab is loaded from Resources by the name "PowerUpHP" rather than from the
            // PowerUpHPGO field.
            GameObject go = Instantiate(Resources.Load("PowerUpHP") as GameObject);
            go.transform.parent = monsterPlaceHolder;
            go.transform.localScale = new Vector3(80f, 80f, 1f);
            Vector4 rect = Utilities.GetBoundaryRectInsideScreen(128);

            go.transform.localPosition = new Vector3(UnityEngine.Random.Range(rect.x, rect.y), UnityEngine.Random.Range(rect.z, rect.w), 1);
        }
        IEnumerator InstantiatePowerUps()
        {
            float startTime = startTimeHPPowerUp;
            while (playerView.GetPlayer() == null)
                yield return 0;

            while (playerCheck)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(minTimeDurationForPowerUps, maxTimeDurationForPowerUps));

                yield return 0;

                if (!playerView.GetPlayer().isDead)
                {
                    // Integer Range excludes powerUps.Length, so every power-up prefab can be
                    // picked.
                    SpawnPowerUp(UnityEngine.Random.Range(0, powerUps.Length));
                    startTime += UnityEngine.Random.Range(powerUpIncreasingSpawnTimeMin, powerUpIncreasingSpawnTimeMax);
                }
            }
        }

        public void SpawnPowerUp(int index)
        {
            GameObject go = Instantiate(powerUps[index]);
            go.transform.parent = monsterPlaceHolder;
            go.transform.localScale = new Vector3(80f, 80f, 1f);
            Vector4 rect = Utilities.GetBoundaryRectInsideScreen(128);

            go.transform.localPosition = new Vector3(UnityEngine.Random.Range(rect.x, rect.y), UnityEngine.Random.Range(rect.z, rect.w), 1);
        }

        public void SaveGameData()
        {
            // Each slot number must match the one GetGameData reads for the same field, or saved
            // values will load into the wrong fields.
            AdminToolView.SaveData(6, minTimeDurationForCoin);
            AdminToolView.SaveData(7, maxTimeDurationForCoin);
            AdminToolView.SaveData(9, minTimeDurationForPowerUps);
            AdminToolView.SaveData(10, maxTimeDurationForPowerUps);
            AdminToolView.SaveData(0, minTimeDurationForMonster);
            AdminToolView.SaveData(1, maxTimeDurationForMonster);
            AdminToolView.SaveData(2, maxEnemyCount);
            AdminToolView.SaveData(12, powerUpIncreasingSpawnTimeMin);
            AdminToolView.SaveData(13, powerUpIncreasingSpawnTimeMax);
            AdminToolView.SaveData(14, startTimeHPPowerUp);
        }
        public void GetGameData()
        {
            minTimeDurationForCoin = AdminToolView.GetData(6);
            maxTimeDurationForCoin = AdminToolView.GetData(7);
            minTimeDurationForPowerUps = AdminToolView.GetData(9);
            maxTimeDurationForPowerUps = AdminToolView.GetData(10);
            minTimeDurationForMonster = AdminToolView.GetData(0);
            maxTimeDurationForMonster = AdminToolView.GetData(1);
            powerUpIncreasingSpawnTimeMin = AdminToolView.GetData(12);
            powerUpIncreasingSpawnTimeMax = AdminToolView.GetData(13);
            startTimeHPPowerUp = AdminToolView.GetData(14);
            // AdminToolView returns floats, so the monster cap is truncated to an int here.
            maxEnemyCount = (int)AdminToolView.GetData(2);
        }

        /// <summary>
        /// Pausing always disables the joystick. Unpausing enables it again only when admin slot 18
        /// holds 0.
        /// </summary>
        public void OnPause(bool isPaused)
        {
            if (isPaused)
            {
                joystickGO.GetComponent<CNJoystick>().Disable();
            }
            else
            {
                if (AdminToolView.GetData(18) == 0f)
                {
                    joystickGO.GetComponent<CNJoystick>().Enable();
                }
            }
        }

        IEnumerator NightTransition()
        {

            Color start = Color.white;
            Color end = Color.white;


            end.a = 0;
            // Each frame, firstNight fades out and secondNight fades in at chaosTransitionSpeed
            // alpha per second. A speed of 0.1 takes about 10 seconds to finish.
            while (!isNormalMode)
            {
                start.a -= (chaosTransitionSpeed * Time.deltaTime);
                end.a += (chaosTransitionSpeed * Time.deltaTime);

                if (!isNormalMode)
                {
                    Utilities.ChangeColor(firstNight, start);
                    Utilities.ChangeColor(secondNight, end);
                }
                if (end.a >= 1 && !isNormalMode)
                {
                    isNormalMode = true;
                    start = Color.white;
                    end = Color.white;
                    end.a = 0;
                }
                yield return 0;
            }
            // After the fade completes, monster attacks use half the attack-rate factor for the
            // rest of the round.
            Utilities.attackRateFactor = .5f;
        }

        public void HideJoystck()
        {
            // The joystick is hidden only when admin slot 18 holds 1. Callers that also pause
            // still disable it through OnPause(true).
            if (AdminToolView.GetData(18) == 1f)
            {
                joystickGO.GetComponent<CNJoystick>().Disable();
            }
        }

        public void ShowJoystck()
        {
            if (AdminToolView.GetData(18) == 0f)
            {
                joystickGO.GetComponent<CNJoystick>().Enable();
            }

        }
        void OnDisable()
        {
            // These names must match the strings passed to StartCoroutine in Init. Stopping only
            // some of them would leave the other spawners running into the next enable.
            StopCoroutine("InstantiateMonsters");
            StopCoroutine("InstantiateCactus");
            StopCoroutine("InstantiateHPPowerUp");
            StopCoroutine("InstantiatePowerUps");
            StopCoroutine("InstantiateCoins");
            StopCoroutine("NightTransition");
            StopCoroutine("MonsterTimer");
            StopCoroutine("PowerUpTimer");
        }
    }
}
