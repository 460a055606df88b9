// Stand-in for Unity's Social API (engine stand-in): a local user that authenticates at once and no achievements.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			bool signedIn;

			public string userName { get { return "Local User"; } }
			public string id { get { return "0"; } }
			public bool authenticated { get { return signedIn; } }

			public void Authenticate(Action<bool> callback)
			{
				signedIn = true;
				callback(true);
			}
		}

		static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new IAchievement[0]);
		}
	}
}
