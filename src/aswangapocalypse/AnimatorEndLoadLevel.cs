/*
 * Waits for BitCoinManager before loading scene 1. Start begins App42 setup. LoadNextScene moves
 * this object far away, shows the loading object and starts two polling coroutines. Scene 1 loads
 * when the leaderboard arrives, when the manager reports offline, or when it raises
 * OnFailGettingDataFromEntry. The leaderboard wait gives up after 60 seconds.
 */
using UnityEngine;
using System.Collections;
namespace aswangapocalypse
{
    public class AnimatorEndLoadLevel : MonoBehaviour
    {

        public GameObject loading;
        void Start()
        {
            BitCoinManager.Instance.InitializeApp42(true);
        }
        void Update()
        {

        }
        public void LoadNextScene()
        {
            transform.localPosition = new Vector3(100000, 1000000, 0);
            loading.SetActive(true);
            StartCoroutine("CheckLeaderboard");
            StartCoroutine("CheckIfIsOnline");
        }

        IEnumerator CheckLeaderboard()
        {
            float timer = 0;
            while (!BitCoinManager.isSuccessGettingLeaderboard)
            {
                timer += Time.deltaTime;
                // Frame times add up, so this ends the wait after about 60 seconds without loading
                // a scene.
                if (timer >= 60)
                {
                    yield break;
                }
                yield return 0;
            }
            LoadMainMenu();
        }

        IEnumerator CheckIfIsOnline()
        {
            while (gameObject.activeSelf)
            {
                if (BitCoinManager.isOffline)
                {
                    // Stops the leaderboard wait so it cannot load the scene a second time.
                    StopCoroutine("CheckLeaderboard");
                    Application.LoadLevel(1);
                }
                yield return 0;
            }
        }
        void LoadMainMenu()
        {
            Application.LoadLevel(1);
        }

        void OnEnable()
        {
            BitCoinManager.OnFailGettingDataFromEntry += LoadMainMenu;
        }

        void OnDisable()
        {
            BitCoinManager.OnFailGettingDataFromEntry -= LoadMainMenu;
        }
    }
}
