// Stand-in for the App42 SDK's user service (com.shephertz.app42.paas.sdk.csharp.user): create, authenticate
// (checking the password, opening a session) and log out, on the users kept in App42Backend.
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.user
{
	public class UserService : App42Service
	{
		internal UserService(string apiKey) : base(apiKey)
		{
		}

		/// <summary>Gives a User without a session; a taken name: App42BadParameterException (400, 2001).</summary>
		public void CreateUser(string userName, string password, string email, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.CreateUser(userName, password, email));
		}

		/// <summary>Gives a User with a new sessionId; unknown user: App42NotFoundException (404, 2000);
		/// wrong password: App42BadParameterException (400, 2002).</summary>
		public void Authenticate(string userName, string password, App42CallBack callBack)
		{
			Answer(callBack, () => Backend.Authenticate(userName, password));
		}

		/// <summary>Ends the session; an unknown session: App42Exception (401, 1401).</summary>
		public void Logout(string sessionId, App42CallBack callBack)
		{
			Answer(callBack, () =>
			{
				Backend.Logout(sessionId);
				return Accepted(new JObject { { "sessionId", sessionId } });
			});
		}
	}

	public class User
	{
		public string userName;
		public string email;
		public string sessionId;

		public override string ToString()
		{
			return "User userName: " + userName + ", email: " + email + ", sessionId: " + sessionId;
		}
	}
}
