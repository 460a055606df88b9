/*
 * Tracks progress counts, completion, level and reward for each achievement, and stores count and
 * level in ObscuredPrefs. InitValues builds one AchievementData per entry from the parallel
 * configuration arrays, and it must run before any other member. UpdateAchievements and
 * ResetAchievement change counts. SetAchievementDone caps a count at its goal and raises the
 * static done event for visible entries. ClaimAchievement moves a finished entry to the next
 * level, with a proportionally larger goal. Only ClaimAchievement saves by itself; other changes
 * reach prefs only when SaveAchievements is called.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using System.Runtime.CompilerServices;
namespace aswangapocalypse
{
  public class AchievementManager :  IAchievementManager
    {
        /// <summary>
        /// Each name is also the prefs key. Entries are matched by index with maxCount, prices,
        /// descriptions, hiddenSets and iconTypes, so all six arrays must stay the same length and order.
        /// </summary>
        private string[] prefsID = new string[]{
            "Coin collector",
            "Weed whacker",
            "Death is not the end",
            "Demolition Time",
            "Rush Hour",
            "A Gamer's life",
            "Super Powers",
            "Scoring Machine",
            "Fred Slayer",
            "Barney Slayer",
            "Sunny Slayer",
            "Eugene Slayer",
            "Richard Slayer",
            "Bit Coin Mission",
            "Spike Slayer"
        };
        /// <summary>
        /// Indexed by the integer value of an entry's icon type, not by the entry index, so its
        /// order must follow the AchievementIconType values.
        /// </summary>
        private string[] achievementUrl = new string[]{
            "http://cdn.shephertz.com/repository/files/YOUR_APP42_REPOSITORY_ID/98002620d625fadb4d41b5dfe4ab081b227c5397/AchievementCoin.png",
            "http://cdn.shephertz.com/repository/files/YOUR_APP42_REPOSITORY_ID/7f213ba1200888871759928e638e29a8ad52961e/AchievementMonster.png",
            "http://cdn.shephertz.com/repository/files/YOUR_APP42_REPOSITORY_ID/4ef5e7c5b0276853266be3387c2c9507815aa66a/AchievementPowerUp.png",
        };
        /// <summary>
        /// Base goal per entry. The live goal is this value times the entry's level, so coins at
        /// level 3 need 100 * 3 = 300.
        /// </summary>
        private int[] maxCount = new int[]{
            100,    //coin
            10,     //monster
            10,     //death
            10,     //explosion
            10,     //slow
            10,     //hp
            10,     //use power
            100,     //reach 100 score w/o power ups
            10,
            10,
            10,
            10,
            10,
            10000,
            10
        };
        /// <summary>
        /// Reward passed with the done event. ClaimAchievement reloads it from here, so the reward
        /// stays the same at every level.
        /// </summary>
        private int[] prices = new int[]{
            20,     //coin
            20,     //monster
            20,     //death
            20,     //explosion
            20,     //slow
            20,     //hp
            20,     //use power
            20,     //reach 100 score w/o power ups
            20,
            20,
            20,
            20,
            20,
            0,
            20
        };
        /// <summary>
        /// Every letter z is replaced by the live goal, so "collect z coins" at level 2 reads
        /// "collect 200 coins". Any other z added to this text would be replaced too.
        /// </summary>
        private string[] descriptions = new string[]{
                                                    "collect z coins",
                                                    "defeat z monsters",
                                                    "die z times",
                                                    "collect z explosion",
                                                    "collect z slow",
                                                    "collect z HP",
                                                    "use pow z times",
                                                    "reach z score w/o power-ups",
                                                    "defeat z fred",
                                                    "defeat z barney",
                                                    "defeat z sunny",
                                                    "defeat z eugene",
                                                    "defeat z richard",
                                                    "Score z in one game",
                                                    "defeat z spike"
                                                     };

        /// <summary>
        /// Hidden entries still count progress and save, but they raise no done event and
        /// AchievementView leaves them out of the list.
        /// </summary>
        private bool[] hiddenSets = new bool[]{
            true,       //coin
            true,       //monster
            false,      //death
            true,       //demolition
            true,      //rush hour
            false,       //hp
            true,       //super power
            false,      //score w/o power up
            false,      //fred slayage
            false,      //barney
            false,      //sunny
            false,      //eugene
            false,      //richard
            true,
            false
        };
        /// <summary>
        /// Sets both the icon kind and, through its integer value, which achievementUrl entry is
        /// used.
        /// </summary>
        private AchievementIconType[] iconTypes = new AchievementIconType[]{
            AchievementIconType.COIN_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT,
            AchievementIconType.POWERUP_ACHIEVEMENT,
            AchievementIconType.POWERUP_ACHIEVEMENT,
            AchievementIconType.POWERUP_ACHIEVEMENT,
            AchievementIconType.POWERUP_ACHIEVEMENT,
            AchievementIconType.POWERUP_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT,
            AchievementIconType.MONSTER_ACHIEVEMENT
        };
        /// <summary>
        /// Null until InitValues fills it; every other method indexes into it.
        /// </summary>
        private AchievementData[] achievements;
        public delegate void OnAchievementEvents(string message,bool isBitCoinAchievement, int price);
        /// <summary>
        /// Static, so a subscriber hears completions from every instance until it removes itself.
        /// </summary>
        static event OnAchievementEvents doneAchievementHandler;
        public static event OnAchievementEvents onDoneAchievement
        {
            // Synchronized accessors let only one thread add or remove a handler at a time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                doneAchievementHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                doneAchievementHandler -= value;
            }
        }

        public AchievementManager()
        {

        }
        /// <summary>
        /// An entry that has a saved count also reads its saved level; an entry without one starts
        /// at count 0, level 1.
        /// </summary>
        public void InitValues()
        {
            achievements = new AchievementData[maxCount.Length];
            for (int i = 0; i < achievements.Length; i++)
            {
                achievements[i] = new AchievementData();
                if (ObscuredPrefs.HasKey(prefsID[i]))
                {
                    achievements[i].currentCount = ObscuredPrefs.GetInt(prefsID[i]);
                    achievements[i].level = ObscuredPrefs.GetInt(prefsID[i] + "level");
                }
                else
                {
                    achievements[i].currentCount = 0;
                    achievements[i].level = 1;
                }
                achievements[i].price = prices[i];
                // The goal scales with level, so Weed whacker at level 2 needs 10 * 2 = 20.
                achievements[i].maxCount = maxCount[i] * achievements[i].level;
                achievements[i].achivementType = iconTypes[i];
                achievements[i].url = achievementUrl[(int)achievements[i].achivementType];
                SetNameAndDescription(i);
                // isHidden is set first, so an entry already complete on load raises the done
                // event here only if it is visible.
                achievements[i].isHidden = hiddenSets[i];
                // Also caps a saved count that is above its goal down to the goal.
                SetAchievementDone(i);
            }
        }

        /// <summary>
        /// Writes count and level for every entry under the same keys InitValues reads.
        /// </summary>
        public void SaveAchievements()
        {
            for (int i = 0; i < achievements.Length; i++)
            {
                ObscuredPrefs.SetInt(prefsID[i], achievements[i].currentCount);
                ObscuredPrefs.SetInt(prefsID[i] + "level", achievements[i].level);
            }
        }

        public string GetAchievementURLByIndex(int x)
        {
            return achievementUrl[(int)achievements[x].achivementType];
        }

        public void UpdateAchievements(AchievementType at, int value, bool setDirect = false, bool setOnlyIfDone = false)
        {
            // Done entries ignore updates until ClaimAchievement clears isDone, so progress beyond
            // the goal is not carried into the next level.
            if (achievements[(int)at].isDone)
            {
                return;
            }
            // A coin update is dropped unless value is larger than the current count. With count
            // 40, value 30 returns here, while value 55 with setDirect true sets the count to 55.
            if (at == AchievementType.COIN_COLLECTOR)
            {
                if (achievements[(int)at].currentCount >= value)
                {
                    return;
                }
            }
            
            if (!setDirect)
            {
                achievements[(int)at].currentCount += value;
            }
            else
            {
                achievements[(int)at].currentCount = value;
            }
            SetAchievementDone((int)at);

        }

        /// <summary>
        /// Clears only the count. Level, goal and isDone stay as they are, so a done entry stays
        /// done until it is claimed.
        /// </summary>
        public void ResetAchievement(AchievementType at)
        {
            achievements[(int)at].currentCount = 0;
        }

        /// <summary>
        /// When the goal is reached, the count is capped and the entry is marked done, so 105 of
        /// 100 becomes 100. The event fires only for visible entries, both on load and on the
        /// update that completes the entry.
        /// </summary>
        private void SetAchievementDone(int x)
        {
            if (achievements[x].currentCount >= achievements[x].maxCount)
            {
                achievements[x].currentCount = achievements[x].maxCount;
                achievements[x].isDone = true;
                if(doneAchievementHandler!=null && !achievements[x].isHidden)
                {
                    doneAchievementHandler(achievements[x].description, achievements[x].isBitCoinAchievement, achievements[x].price);
                }
            }
            else
            {
                achievements[x].isDone = false;
            }
        }

        /// <summary>
        /// The name gets the level appended, for example "Coin collector 2". The description takes
        /// the live goal, so this must run after maxCount is set.
        /// </summary>
        private void SetNameAndDescription(int x)
        {
            achievements[x].name = prefsID[x] + " " + achievements[x].level.ToString();
            achievements[x].description = descriptions[x].Replace("z", achievements[x].maxCount.ToString());
        }

        public int GetAchievementCount()
        {
            return achievements.Length;
        }

        public AchievementData GetAchievementDataByIndex(int x)
        {
            return achievements[x];
        }

        /// <summary>
        /// Raises the level, scales the goal, zeroes the count and saves every entry. For example,
        /// Weed whacker at level 1 becomes level 2 with a goal of 20. AchievementView calls this
        /// after it has reported the reward.
        /// </summary>
        public void ClaimAchievement(int x)
        {
            achievements[x].level += 1;
            achievements[x].price = prices[x];
            achievements[x].maxCount = maxCount[x] * achievements[x].level;

            achievements[x].currentCount = 0;
           
            achievements[x].isDone = false;
            SetNameAndDescription(x);
            SaveAchievements();
        }
    }
}
