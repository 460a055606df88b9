// Stand-in for the Facebook SDK for Unity (6.x, global namespace): FB with Init, Login, Logout, API, Feed and
// AppRequest, and the delegates and FBResult they use. A plain sign-in stand-in, no network: Login signs in one local
// user, the Graph answers with that user, the friend picker with the friends the host chose (FB.StandInFriends).
// Callbacks run synchronously, except Login's: the login dialog answers on the next frame, through the SDK's own
// game object, as the real one answers after its caller has gone on.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isGameShown);

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	/// <summary>Null on success.</summary>
	public string Error;
	public string Text;
}

public enum HttpMethod
{
	GET
}

public static class FB
{
	private const string StandInUserId = "100000000000001";
	private const string StandInUserName = "Test User";
	private const string StandInUserEmail = "test.user@example.com";

	/// <summary>When a test sets it, the next Login is cancelled (and the flag cleared).</summary>
	public static bool StandInCancelNextLogin;

	/// <summary>
	/// The names of the friends that the player picks at the next AppRequest (the host's `friends` command); the
	/// picker answers with ids made from them.
	/// </summary>
	public static List<string> StandInFriends = new List<string>();

	private static bool isInitialized;
	private static string userId;
	private static string accessToken;
	private static int lastNumber;

	public static bool IsInitialized { get { return isInitialized; } }
	public static bool IsLoggedIn { get { return userId != null; } }
	public static string UserId { get { return userId; } }
	public static string AccessToken { get { return accessToken; } }

	/// <summary>Forgets the sign-in, the init, the friends and the cancel flag (for tests).</summary>
	public static void StandInReset()
	{
		isInitialized = false;
		userId = null;
		accessToken = null;
		lastNumber = 0;
		StandInCancelNextLogin = false;
		StandInFriends.Clear();
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		isInitialized = true;
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		if (dialog == null)
		{
			UnityEngine.GameObject plugin = new UnityEngine.GameObject("UnityFacebookSDKPlugin");
			UnityEngine.Object.DontDestroyOnLoad(plugin);
			dialog = plugin.AddComponent<LoginDialog>();
		}
		dialog.answers.Add(delegate {
			if (StandInCancelNextLogin)
			{
				StandInCancelNextLogin = false;
				Answer(callback, null, new JObject { { "cancelled", true } });
				return;
			}
			userId = StandInUserId;
			accessToken = Guid.NewGuid().ToString("N");
			Answer(callback, null, new JObject { { "user_id", userId }, { "access_token", accessToken } });
		});
	}

	private static LoginDialog dialog;

	// Answers the logins asked for before this frame.
	private class LoginDialog : UnityEngine.MonoBehaviour
	{
		internal readonly List<Action> answers = new List<Action>();

		void Update()
		{
			List<Action> due = new List<Action>(answers);
			answers.Clear();
			foreach (Action answer in due)
			{
				answer();
			}
		}
	}

	public static void Logout()
	{
		userId = null;
		accessToken = null;
	}

	/// <summary>Answers with the local user (the game only asks for "/me").</summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		Answer(callback, null, new JObject { { "id", StandInUserId }, { "name", StandInUserName }, { "email", StandInUserEmail } });
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", FacebookDelegate callback = null)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, "not logged in", null);
			return;
		}
		lastNumber++;
		Answer(callback, null, new JObject { { "id", userId + "_" + lastNumber } });
	}

	/// <summary>The friend picker (the game passes no `to`) answers with the StandInFriends picked, then none.</summary>
	public static void AppRequest(string message, string[] to = null, string title = "", FacebookDelegate callback = null)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, "not logged in", null);
			return;
		}
		JArray ids = new JArray();
		foreach (string name in StandInFriends)
		{
			ids.Add("friend_" + name);
		}
		StandInFriends.Clear();
		lastNumber++;
		Answer(callback, null, new JObject { { "request", lastNumber.ToString() }, { "to", ids } });
	}

	private static void Answer(FacebookDelegate callback, string error, JObject text)
	{
		FBResult result = new FBResult();
		result.Error = error;
		result.Text = text == null ? null : text.ToString(Formatting.None);
		callback(result);
	}
}
