/*
 * Spawns the player, then keeps spawning monster batches around the screen until the game ends.
 * Init creates the player under playerPlaceHolder, caches the camera named "PlayerCamera" and
 * starts the spawn coroutine. That coroutine keeps running while playerCheck is true, and
 * OnGameOver clears the flag so the loop stops at its next check. Init must run before spawning,
 * because the coroutine uses the cached camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using strange.extensions.implicitBind;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using System;

namespace aswangapocalypse 
{
    public class GameCoreView : View 
    {
        public GameObject playerGO;
        public Transform playerPlaceHolder;
        public Transform monsterPlaceHolder;
        public GameObject monsterGO;
        bool playerCheck =  false;
        public int maxEnemySpawn;
        Camera cam;
        internal void Init()
        {
            playerCheck = true;
            GameObject player = Instantiate(playerGO);
            player.transform.parent = playerPlaceHolder;
            cam = GameObject.Find("PlayerCamera").GetComponent<Camera>();
            StartCoroutine(InstantiateMonsters());
        }
        IEnumerator InstantiateMonsters()
        {
            while(playerCheck)
            {
                // Integer Random.Range excludes its upper bound, so a maxEnemySpawn of 4 gives
                // batches of 1 to 3 monsters.
                int count = UnityEngine.Random.Range(1, maxEnemySpawn);
                for(int x = 0; x < count; x++)
                {
                    GameObject monster = Instantiate(monsterGO);
                    monster.transform.parent = monsterPlaceHolder;
                    float mul = 1;
                    if(UnityEngine.Random.Range(0, 2)  == 0)
                        mul = -1;
                    // The same sign is applied to both axes, so each monster lands either beyond
                    // the upper-right half of the screen or at the mirrored negative coordinates.
                    // With an 800-pixel-wide screen, x is picked from 400–750 or from -750 to
                    // -400.
                    Vector3 newPos = new Vector3(UnityEngine.Random.Range(Screen.width/2, Screen.width/2 + 350f) * mul, 
                                 UnityEngine.Random.Range(Screen.height/2, Screen.height/2 + 350f) * mul, 1f);
                  
                    newPos.z = 0;
                    monster.transform.localPosition = cam.ScreenToWorldPoint(newPos);
                    // Spawning one monster per frame spreads the cost of instantiation across
                    // frames.
                    yield return 0;
                }
                yield return new WaitForSeconds(UnityEngine.Random.Range(3f,5f));
            }
        }
        public void OnGameOver()
        {
            // The coroutine only sees this after its current 3–5 second wait ends.
            playerCheck = false;
        }
    }
}
