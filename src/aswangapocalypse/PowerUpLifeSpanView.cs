/*
 * Counts down a power-up's life, then replaces the whole power-up with a smoke effect. The
 * duration comes from the admin tool's POWER_TIME value and is kept in a static shared by every
 * instance.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace aswangapocalypse
{
    public class PowerUpLifeSpanView : View 
    {
        public static int lifeSpan = 5;
        public GameObject Smoke;
        public int actualLifeSpan;

        internal void Init()
        {
            // The 5 is replaced at once by GetGameData with the stored POWER_TIME.
            actualLifeSpan = lifeSpan = 5;
            GetGameData();
            StartCoroutine(BulletDestroyer());
        }

        IEnumerator BulletDestroyer()
        {
            float time = 0;
            // actualLifeSpan is read every frame, so a GetGameData call mid-countdown changes the
            // remaining time; e.g. POWER_TIME 8 gives smoke after about 8 seconds.
            while (time < actualLifeSpan)
            {
                time += Time.deltaTime;
                yield return 0;
            }
            DesytroyBullet();
        }

        public void DesytroyBullet()
        {
            GameObject smoke = Object.Instantiate(Smoke);
            // The view sits one level below the power-up: smoke goes into the power-up's own
            // parent at the power-up's position, then the power-up object is destroyed.
            smoke.transform.parent = gameObject.transform.parent.transform.parent;
            smoke.transform.localPosition = gameObject.transform.parent.transform.localPosition;
            smoke.transform.localScale = Vector3.one * 50;
            Destroy(gameObject.transform.parent.gameObject);
        }

        public void SaveGameData()
        {
            AdminToolView.SaveData((int)AdminToolType.POWER_TIME, lifeSpan);
        }

        public void GetGameData()
        {
            actualLifeSpan = lifeSpan = (int)AdminToolView.GetData((int)AdminToolType.POWER_TIME);
        }

    }
}
