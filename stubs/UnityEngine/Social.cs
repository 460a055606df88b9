// Stand-in for Unity's Social API (engine stand-in): a local user that authenticates at once and no achievements.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement { }
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback(true); }
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new IAchievement[0]);
		}
	}
}
