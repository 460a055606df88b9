// Stand-in for the App42 SDK's game and scoreboard services (com.shephertz.app42.paas.sdk.csharp.game): games
// and users' scores kept in App42Backend; results come back as Game with its list of scores.
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class GameService : App42Service
	{
		internal GameService(string apiKey) : base(apiKey)
		{
		}

		/// <summary>A taken name: App42BadParameterException (400, 3000).</summary>
		public void CreateGame(string gameName, string description, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.CreateGame(gameName));
		}
	}

	public class ScoreBoardService : App42Service
	{
		internal ScoreBoardService(string apiKey) : base(apiKey)
		{
		}

		/// <summary>The game must exist, else App42NotFoundException (404, 3002). Gives the Game with the new score.</summary>
		public void SaveUserScore(string gameName, string userName, double score, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.SaveUserScore(gameName, userName, score));
		}

		/// <summary>The user's latest score (Game with one score); none: App42NotFoundException (404, 3004).</summary>
		public void GetLastGameScore(string userName, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.GetLastGameScore(userName));
		}
	}

	public class Game
	{
		private IList<Score> scoreList;

		internal Game(IList<Score> scoreList)
		{
			this.scoreList = scoreList;
		}

		public class Score
		{
			internal readonly string gameName;
			internal readonly string userName;
			internal readonly double value;

			internal Score(string gameName, string userName, double value)
			{
				this.gameName = gameName;
				this.userName = userName;
				this.value = value;
			}
		}
	}
}
