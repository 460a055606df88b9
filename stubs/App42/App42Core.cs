// Stand-in for the App42 SDK's core types (com.shephertz.app42.paas.sdk.csharp): the callback interface, the
// exceptions with their HTTP and app error codes, the plain response, ServiceAPI and the services' common base.
// Any api and secret key is accepted; each api key is one app with its own data in App42Backend.
// As the real service answers later, a call is done and its callback runs on the engine's next frame, not inside the
// call. While the machine is offline (the example's --offline, where WWW finds no network), every call fails with an
// App42Exception, as the SDK's calls fail with no connection.
using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.shephertz.app42.paas.sdk.csharp.avatar;
using com.shephertz.app42.paas.sdk.csharp.customcode;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using com.shephertz.app42.paas.sdk.csharp.social;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.upload;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception ex);
	}

	public class App42Exception : Exception
	{
		private int httpErrorCode;
		private int appErrorCode;

		public App42Exception(string message, int httpErrorCode, int appErrorCode) : base(message)
		{
			this.httpErrorCode = httpErrorCode;
			this.appErrorCode = appErrorCode;
		}

		public int GetAppErrorCode()
		{
			return appErrorCode;
		}

		public override string ToString()
		{
			return GetType().Name + " (HTTP " + httpErrorCode + ", app error " + appErrorCode + "): " + Message;
		}
	}

	public class App42BadParameterException : App42Exception
	{
		public App42BadParameterException(string message, int appErrorCode) : base(message, 400, appErrorCode)
		{
		}
	}

	public class App42NotFoundException : App42Exception
	{
		public App42NotFoundException(string message, int appErrorCode) : base(message, 404, appErrorCode)
		{
		}
	}

	/// <summary>A plain success answer; its text is a small JSON object.</summary>
	public class App42Response
	{
		private string strResponse;

		public App42Response(string strResponse)
		{
			this.strResponse = strResponse;
		}

		public override string ToString()
		{
			return strResponse;
		}
	}

	public class ServiceAPI
	{
		private string apiKey;

		public ServiceAPI(string apiKey, string secretKey)
		{
			this.apiKey = apiKey;
		}

		public UserService BuildUserService() { return new UserService(apiKey); }
		public StorageService BuildStorageService() { return new StorageService(apiKey); }
		public GameService BuildGameService() { return new GameService(apiKey); }
		public ScoreBoardService BuildScoreBoardService() { return new ScoreBoardService(apiKey); }
		public CustomCodeService BuildCustomCodeService() { return new CustomCodeService(apiKey); }
		public PushNotificationService BuildPushNotificationService() { return new PushNotificationService(apiKey); }
		public SocialService BuildSocialService() { return new SocialService(apiKey); }
		public AvatarService BuildAvatarService() { return new AvatarService(apiKey); }
		public UploadService BuildUploadService() { return new UploadService(apiKey); }
	}

	/// <summary>What every service shares: its app, the accepted session and admin key, and the answer to a callback.</summary>
	public abstract class App42Service
	{
		private string apiKey;

		protected App42Service(string apiKey)
		{
			this.apiKey = apiKey;
		}

		// Accepted: the stand-in checks no session or admin key on its calls.
		public void SetSessionId(string sessionId)
		{
		}

		public void SetAdminKey(string adminKey)
		{
		}

		protected App42Backend Backend
		{
			get { return App42Backend.ForApp(apiKey); }
		}

		/// <summary>On the next frame: runs the call and hands its result to OnSuccess, or its App42 error (offline: no
		/// connection) to OnException.</summary>
		protected static void Answer(App42CallBack callBack, Func<object> call)
		{
			Engine.AnswerNextFrame(delegate {
				object response;
				try
				{
					if (Offline)
					{
						throw new App42Exception("The App42 server cannot be reached: no network connection.", 0, 0);
					}
					response = call();
				}
				catch (App42Exception e)
				{
					callBack.OnException(e);
					return;
				}
				callBack.OnSuccess(response);
			});
		}

		// Offline: WWW's folder lacks the page of the game's online check (http://www.this-page-intentionally-left-blank.org/).
		private static bool Offline
		{
			get { return Engine.WwwFolder == null || !File.Exists(Path.Combine(Engine.WwwFolder, "www.this-page-intentionally-left-blank.org", "index.html")); }
		}

		/// <summary>The plain answer of an accepted call: {"success":true, ...details}.</summary>
		protected static App42Response Accepted(JObject details)
		{
			JObject response = new JObject();
			response["success"] = true;
			response.Merge(details);
			return new App42Response(response.ToString(Formatting.None));
		}
	}
}
