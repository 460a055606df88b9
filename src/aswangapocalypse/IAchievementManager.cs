/*
 * Declares the achievement kinds, a parameterless event delegate and the achievement manager
 * contract, which updates progress by kind, saves it, and reads or claims entries by integer
 * index.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public enum AchievementType {

        COIN_COLLECTOR,
        WEED_WHACKER,
        DEATH_IS_NOT_THE_END,
        DEMOLITION_TIME,
        MORNING_RUSH,
        A_GAMERS_LIFE,
        SUPER_POWER_UP,
        SCORING_MACHINE,
        FRED_SLAYER,
        BARNEY_SLAYER,
        SUNNY_SLAYER,
        EUGENE_SLAYER,
        RICHARD_SLAYER,
        SCORER,
        SPIKE_SLAYER

    }

    public delegate void OnAIEvent();

    public interface IAchievementManager
    {
        void InitValues();
        void SaveAchievements();
        /// <summary>
        /// Both flags default to false, so a plain call passes only the kind and the value.
        /// </summary>
        void UpdateAchievements(AchievementType at, int value, bool setDirect = false, bool setOnlyIfDone = false);
        int GetAchievementCount();
        AchievementData GetAchievementDataByIndex(int x);
        string GetAchievementURLByIndex(int x);
        void ClaimAchievement(int x);

    }

}
