/*
 * A collectible coin that, once given a player in Init, loads its lifetime from admin data and
 * starts a countdown. In its last startFadeTime seconds it blinks its animated child and then
 * destroys itself. Before that, a trigger contact with a PlayerView whose player is alive adds one
 * coin to the stored player and bumps the shared per-round counter. It then stops both timing
 * coroutines, dispatches onGetCoin and destroys the coin.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace aswangapocalypse
{
	public class CoinView : View, IPickable
	{
		IPlayer player;
		public Signal onGetCoin = new Signal ();
		/// <summary>
		/// Static, so it is shared by every coin; each Init call reloads it for all coins at once.
		/// </summary>
		public static float lifeTime;
		public float startFadeTime;
		public GameObject score;
		public static int countPerRound;
		public GameObject animatedCoin;
		public void Init (IPlayer newPlayer)
		{
			GetGameData ();
			player = newPlayer;
			StartCoroutine ("CoinLifeTime");
		}

		void Update ()
		{}

		void OnTriggerEnter2D (Collider2D col)
		{
			if (col.GetComponent<PlayerView> () != null) {
				if (col.GetComponent<PlayerView> ().player.life > 0 
					&& !col.GetComponent<PlayerView> ().player.isDead) {
					// Static counter that Player.InitValues resets to zero at the start of a
					// round.
					countPerRound ++;
					player.AddCoins (1);
					StopCoroutine ("StartFading");
					StopCoroutine ("CoinLifeTime");
					onGetCoin.Dispatch ();
					Destroy (gameObject);
				}
			}

		}

		IEnumerator CoinLifeTime ()
		{
			// Example: lifeTime 5 and startFadeTime 2 wait 3 seconds here, then blink for the
			// remaining 2 seconds.
			yield return new WaitForSeconds (lifeTime - startFadeTime);
			StartCoroutine ("StartFading");
		}

		IEnumerator StartFading ()
		{
			float timer = 0f;
			float blinkTime = .1f;
			float blinkCount = 0f;

			while (timer < startFadeTime) {
				timer += Time.deltaTime;
				blinkCount += Time.deltaTime;

				if (blinkCount > blinkTime) {
					blinkCount = 0;
					// Toggles the animated coin on or off roughly every 0.1 seconds, which makes
					// it blink.
					animatedCoin.SetActive (!animatedCoin.activeSelf);
				}

				yield return 0;
			}
			Destroy (gameObject);
		}

		public void OnProcessPicked ()
		{
		}

		public void SaveGameData ()
		{
			AdminToolView.SaveData (8, lifeTime);
		}

		public void GetGameData ()
		{
			lifeTime = AdminToolView.GetData (8);
		}

		public void InstantiateScore ()
		{
			GameObject newScore = Instantiate (score);
			newScore.transform.parent = transform.parent;
			newScore.transform.position = transform.position;
			newScore.transform.localScale = Vector3.one * 50;

			newScore.GetComponent<Score> ().mySprite.color = Color.gray;
			newScore.GetComponent<Score> ().mySign.color = Color.gray;
			newScore.GetComponent<Score> ().DisplayScore (1);
		}
	}
}
