/*
 * Plain data record for one achievement: icon kind, texts, reward price, progress counts, and the
 * done, hidden and link fields.
 */
using UnityEngine;

namespace aswangapocalypse {
	public class AchievementData {

		public AchievementIconType achivementType;
		public string name;
		public string description;
		public int price;
		public int currentCount;
		public int maxCount;
		public bool isDone;
		public int level;
		public bool isBitCoinAchievement;
		public bool isHidden;
		public string url;
	}//End Class AchievementData.
}
