/*
 * Fills the game-over panel with this round's results and adds the kill counts to stored totals.
 * When the panel is enabled, it copies the score from the UIHudView two levels up and writes each
 * monster type's name and kill count. It also shows per-round power-up and coin counters read from
 * static fields. Then SavePrefsData adds each kill count to its ObscuredPrefs total and replaces
 * MonsterView.enemyKilled with a new zeroed array, so this method must read the counts before
 * saving.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using strange.extensions.command.impl;
using DorvaRo.CommandLINE;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse
{
    public class GameOverPage : MonoBehaviour
    {
        public UILabel[] monsterType;
        public UILabel[] scoreType;

        public UILabel[] powerUpType;

        public UILabel score;
        void OnEnable()
        {
            // The panel needs a UIHudView on its grandparent transform, or this line throws.
            score.text = transform.parent.transform.parent.GetComponent<UIHudView>().score.text;

            MONSTER_TYPE[] types = { MONSTER_TYPE.ROAMING_SHOOT, MONSTER_TYPE.STEADY_SHOOT, MONSTER_TYPE.SPREAD_SHOOT, MONSTER_TYPE.LASER_SHOOT, MONSTER_TYPE.RICHARD, MONSTER_TYPE.CACTUS };

            // The names in types must follow the same order as the enemyKilled slots. monsterType
            // and scoreType need at least as many entries as enemyKilled, which has six after a
            // reset.
            for (int i = 0; i < MonsterView.enemyKilled.Length; i++)
            {
                monsterType[i].text = types[i].ToString();
                scoreType[i].text = "x" + MonsterView.enemyKilled[i];
            }

            //powerup
            powerUpType[2].text = "x" + PowerUpExplosionView.countPerRound.ToString();
            // The label slots do not follow the order of the statements: slot 0 is HP, 1 is slow,
            // 2 is explosion, 3 is coins and 4 is power-ups used.
            powerUpType[0].text = "x" + PowerUpHPView.countPerRound.ToString();
            powerUpType[1].text = "x" + PowerUpSlowView.countPerRound.ToString();
            powerUpType[3].text = "x" + CoinView.countPerRound.ToString();
            powerUpType[4].text = "x" + UIHudView.powerUpUse;
            //save data
            SavePrefsData();

        }

        void SavePrefsData()
        {
            for (int i = 0; i < MonsterView.enemyKilled.Length; i++)
            {

                // Totals are kept under the keys "m0", "m1" and so on, one per monster slot. If an
                // earlier game stored 10 in "m2" and this round killed 3, "m2" becomes 13.
                if (ObscuredPrefs.HasKey("m" + i))
                {
                    ObscuredPrefs.SetInt("m" + i, ObscuredPrefs.GetInt("m" + i) + MonsterView.enemyKilled[i]);
                }
                else
                {
                    ObscuredPrefs.SetInt("m" + i, MonsterView.enemyKilled[i]);
                }
            }
            
            // The counters are cleared after saving, so enabling the panel again will not add the
            // same round twice.
            ResetMonsterData();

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
    }
}
