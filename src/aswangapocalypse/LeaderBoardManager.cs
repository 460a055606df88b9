/*
 * Copies leaderboard rows from BitCoinManager.Instance into a private LeaderBoardEntry array when
 * Init runs, then serves them by index; GetCount reports zero until Init has filled the array.
 */
using UnityEngine;

namespace aswangapocalypse
{
	[System.Serializable]
	public class LeaderBoardEntry
	{
		public string name;
		public string rank;
		public string score;
		public string pot;
		public string FBId;
		public string uid;
		public string BitcoinWallet;
	}

	public class LeaderBoardManager : ILeaderBoardManager
	{
		private LeaderBoardEntry[] 	leaderBoardLists;

		public LeaderBoardManager()
		{
		}

		public void Init()
		{
			// A null or empty source returns early, leaving any earlier array in place.
			if (BitCoinManager.Instance.leaderboards == null || BitCoinManager.Instance.leaderboards.Length <= 0) {
				return;
			}

			// Sized to the source so index i matches; only name, score and pot are copied.
			leaderBoardLists = new LeaderBoardEntry[BitCoinManager.Instance.leaderboards.Length];
			for (int i = 0; i < BitCoinManager.Instance.leaderboards.Length; i++) {
				leaderBoardLists[i] = new LeaderBoardEntry();
				leaderBoardLists[i].name = BitCoinManager.Instance.leaderboards [i].name;
				leaderBoardLists[i].score = BitCoinManager.Instance.leaderboards [i].score;
				leaderBoardLists[i].pot = BitCoinManager.Instance.leaderboards [i].pot;
			}
		}
		
		public int GetCount()
		{
			if (leaderBoardLists == null) {
				return 0;
			}
			return leaderBoardLists.Length;
		}
		
		/// <summary>
		/// Index must lie in 0 to GetCount() minus 1.
		/// </summary>
		public string GetName(int index)
		{
			return leaderBoardLists [index].name;
		}
		
		public string GetScore(int index)
		{
			return leaderBoardLists [index].score;
		}
		public string GetPot(int index)
		{
			return leaderBoardLists [index].pot;
		}
		public string GetRank(int index)
		{
			return leaderBoardLists [index].rank;
		}		
	}
}
