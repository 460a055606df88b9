// Stand-ins for the App42 SDK's push notification, social, avatar, upload and custom code services
// (com.shephertz.app42.paas.sdk.csharp.pushNotification, .social, .avatar, .upload, .customcode): plain, they
// accept the call and answer with what was asked. Avatars are kept in App42Backend; file URLs are built from the name.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using SimpleJSON;

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
	/// <summary>The device types, as the strings the push service takes.</summary>
	public class DeviceType
	{
		public static readonly string WP7 = "WP7";
		public static readonly string ANDROID = "ANDROID";
	}

	public class PushNotificationService : App42Service
	{
		internal PushNotificationService(string apiKey) : base(apiKey)
		{
		}

		/// <summary>
		/// No token is stored and no device registered: the answer only echoes the arguments, while
		/// App42 keeps the token on its server.
		/// </summary>
		public void StoreDeviceToken(string userName, string deviceToken, string deviceType, App42CallBack callBack)
		{
			Answer(callBack, () => Accepted(new JObject { { "userName", userName }, { "deviceToken", deviceToken }, { "deviceType", deviceType } }));
		}

		public void DeleteAllDevices(string userName, App42CallBack callBack)
		{
			Answer(callBack, () => Accepted(new JObject { { "userName", userName } }));
		}

		/// <summary>
		/// No message is sent to any device, unlike App42, which pushes it to the devices stored
		/// for that user.
		/// </summary>
		public void SendPushMessageToUser(string userName, string message, App42CallBack callBack)
		{
			Answer(callBack, () => Accepted(new JObject { { "userName", userName }, { "message", message } }));
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.social
{
	/// <summary>
	/// Every access token is ignored and nothing reaches Facebook, unlike App42, which calls the
	/// Facebook Graph with it.
	/// </summary>
	public class SocialService : App42Service
	{
		internal SocialService(string apiKey) : base(apiKey)
		{
		}

		public void LinkUserFacebookAccount(string userName, string accessToken, App42CallBack callBack)
		{
			Answer(callBack, () => Accepted(new JObject { { "userName", userName } }));
		}

		public void FacebookLinkPost(string accessToken, string link, string message, App42CallBack callBack)
		{
			Answer(callBack, () => Accepted(new JObject { { "link", link }, { "message", message } }));
		}

		public void FacebookLinkPostWithCustomThumbnail(string accessToken, string link, string message, string pictureUrl, string fileName, string description, App42CallBack callBack)
		{
			Answer(callBack, () => Accepted(new JObject { { "link", link }, { "message", message }, { "pictureUrl", pictureUrl }, { "fileName", fileName }, { "description", description } }));
		}

		public void UpdateFacebookStatus(string userName, string status, App42CallBack callBack)
		{
			Answer(callBack, () => Accepted(new JObject { { "userName", userName }, { "status", status } }));
		}

		public void FacebookPublishStream(string accessToken, string fileName, string filePath, string message, App42CallBack callBack)
		{
			Answer(callBack, () => Accepted(new JObject { { "fileName", fileName }, { "filePath", filePath }, { "message", message } }));
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.avatar
{
	public class AvatarService : App42Service
	{
		internal AvatarService(string apiKey) : base(apiKey)
		{
		}

		/// <summary>Keeps (or replaces) the user's avatar of that name.</summary>
		public void CreateAvatarFromFacebook(string avatarName, string userName, string accessToken, string description, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.CreateAvatar(avatarName, userName));
		}

		/// <summary>None: App42NotFoundException (404, 1700).</summary>
		public void GetAvatarByName(string avatarName, string userName, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.GetAvatar(avatarName, userName));
		}

		/// <summary>Gives the deleted Avatar; none: App42NotFoundException (404, 1700).</summary>
		public void DeleteAvatarByName(string avatarName, string userName, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.DeleteAvatar(avatarName, userName));
		}
	}

	public class Avatar
	{
		private string name;
		private string userName;
		private string url;

		internal Avatar(string name, string userName, string url)
		{
			this.name = name;
			this.userName = userName;
			this.url = url;
		}

		public override string ToString()
		{
			return "Avatar name: " + name + ", userName: " + userName + ", url: " + url;
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.upload
{
	public class UploadService : App42Service
	{
		internal UploadService(string apiKey) : base(apiKey)
		{
		}

		public void GetFileByName(string name, App42CallBack callBack)
		{
			Answer(callBack, () => new Upload(new Upload.File(name)));
		}
	}

	public class Upload
	{
		private IList<File> fileList;

		internal Upload(File file)
		{
			fileList = new List<File> { file };
		}

		public IList<File> GetFileList() { return fileList; }

		public class File
		{
			private string name;

			internal File(string name)
			{
				this.name = name;
			}

			/// <summary>App42Backend.FILE_URL_BASE + "files/" + the name.</summary>
			public string GetUrl() { return App42Backend.FILE_URL_BASE + "files/" + Uri.EscapeDataString(name); }
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.customcode
{
	public class CustomCodeService : App42Service
	{
		internal CustomCodeService(string apiKey) : base(apiKey)
		{
		}

		/// <summary>Answers {"success":true,"name":name,"request":body}.</summary>
		public void RunJavaCode(string name, JSONClass requestBody, App42CallBack callBack)
		{
			// No custom code runs, unlike App42, which runs the code deployed under that name; the
			// body is only parsed and echoed back.
			Answer(callBack, () => Accepted(new JObject { { "name", name }, { "request", JToken.Parse(requestBody.ToString()) } }));
		}
	}
}
