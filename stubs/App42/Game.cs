// Stand-in for the App42 SDK's game and scoreboard services (com.shephertz.app42.paas.sdk.csharp.game): games
// and users' scores kept in App42Backend; results come back as Game with its list of scores.
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class GameService : App42Service
	{
		internal GameService(string apiKey, string secretKey) : base(apiKey, secretKey)
		{
		}

		/// <summary>A taken name: App42BadParameterException (400, 3000).</summary>
		public void CreateGame(string gameName, string description, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.CreateGame(gameName, description));
		}
	}

	public class ScoreBoardService : App42Service
	{
		internal ScoreBoardService(string apiKey, string secretKey) : base(apiKey, secretKey)
		{
		}

		/// <summary>The game must exist, else App42NotFoundException (404, 3002). Gives the Game with the new score.</summary>
		public void SaveUserScore(string gameName, string userName, double score, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.SaveUserScore(gameName, userName, score));
		}

		/// <summary>Each user's best score, highest first, at most max; no scores: App42NotFoundException (404, 3004).</summary>
		public void GetTopNRankings(string gameName, int max, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.GetTopNRankings(gameName, max));
		}

		/// <summary>The user's latest score (Game with one score); none: App42NotFoundException (404, 3004).</summary>
		public void GetLastGameScore(string userName, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.GetLastGameScore(userName));
		}
	}

	public class Game
	{
		private string name;
		private string description;
		private IList<Score> scoreList;

		internal Game(string name, string description, IList<Score> scoreList)
		{
			this.name = name;
			this.description = description;
			this.scoreList = scoreList;
		}

		public string GetName() { return name; }
		public string GetDescription() { return description; }
		public IList<Score> GetScoreList() { return scoreList; }

		public class Score
		{
			private string scoreId;
			private string userName;
			private double value;

			internal Score(string scoreId, string userName, double value)
			{
				this.scoreId = scoreId;
				this.userName = userName;
				this.value = value;
			}

			public string GetScoreId() { return scoreId; }
			public string GetUserName() { return userName; }
			public double GetValue() { return value; }
		}
	}
}
