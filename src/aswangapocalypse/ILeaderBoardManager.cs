/*
 * Leaderboard contract: a count, then name, score, pot and rank strings per index.
 */
using UnityEngine;

namespace aswangapocalypse
{
	public interface ILeaderBoardManager
	{
		void Init();
		int GetCount();
		string GetName(int index);
		string GetScore(int index);
		string GetPot(int index);
		string GetRank(int index);
	}
}
