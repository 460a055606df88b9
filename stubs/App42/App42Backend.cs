// Stand-in only (no such class in the App42 SDK): the in-memory App42 backend for the whole process, one app per
// api key. The services hand their calls to it; the example and the tests use it to reset the data between runs
// and to set up or read documents directly (failures are thrown as the App42 exceptions).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.shephertz.app42.paas.sdk.csharp.avatar;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public class App42Backend
	{
		/// <summary>Where the file and avatar URLs handed out by the stand-in start.</summary>
		public const string FILE_URL_BASE = "http://files.app42.stand-in/";

		/// <summary>
		/// All data lives in this static map for the life of the process and is gone on the next
		/// run. The App42 cloud keeps it on its servers between runs.
		/// </summary>
		private static Dictionary<string, App42Backend> apps = new Dictionary<string, App42Backend>();

		/// <summary>Forgets every app's data.</summary>
		public static void Reset()
		{
			apps.Clear();
		}

		/// <summary>The data of the app with this api key (created empty when first named).</summary>
		public static App42Backend ForApp(string apiKey)
		{
			App42Backend app;
			if (!apps.TryGetValue(apiKey, out app))
			{
				app = new App42Backend();
				apps[apiKey] = app;
			}
			return app;
		}

		private int lastId;
		private Dictionary<string, List<Storage.JSONDocument>> collections = new Dictionary<string, List<Storage.JSONDocument>>();
		private Dictionary<string, string> passwords = new Dictionary<string, string>();
		private Dictionary<string, string> emails = new Dictionary<string, string>();
		private HashSet<string> sessions = new HashSet<string>();
		private HashSet<string> games = new HashSet<string>();
		private List<Game.Score> scores = new List<Game.Score>();
		private Dictionary<string, Avatar> avatars = new Dictionary<string, Avatar>();

		private string NextId()
		{
			lastId++;
			// Ids are a counter written as 24 zero-padded hex digits, so the third insert gets
			// 000000000000000000000003. They have the shape of a MongoDB object id but only count
			// up, with no time or machine part.
			return lastId.ToString("x24");
		}

		#region storage

		public Storage InsertDocument(string dbName, string collectionName, string json)
		{
			Storage.JSONDocument doc = new Storage.JSONDocument(NextId(), json);
			Collection(dbName, collectionName).Add(doc);
			return new Storage(new List<Storage.JSONDocument> { doc });
		}

		/// <summary>The documents whose top-level property `key`, read as a string, equals `value`.</summary>
		public Storage FindDocumentByKeyValue(string dbName, string collectionName, string key, string value)
		{
			List<Storage.JSONDocument> found = Collection(dbName, collectionName).FindAll(doc => Matches(doc, key, value));
			if (found.Count == 0)
			{
				throw NoDocuments(dbName, collectionName, " with " + key + " = " + value);
			}
			return new Storage(found);
		}

		/// <summary>Replaces the JSON of every matching document, or inserts it when none matches.</summary>
		public Storage SaveOrUpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, string json)
		{
			List<Storage.JSONDocument> docs = Collection(dbName, collectionName);
			List<Storage.JSONDocument> saved = new List<Storage.JSONDocument>();
			for (int i = 0; i < docs.Count; i++)
			{
				if (Matches(docs[i], key, value))
				{
					docs[i] = new Storage.JSONDocument(docs[i].GetDocId(), json);
					saved.Add(docs[i]);
				}
			}
			if (saved.Count == 0)
			{
				return InsertDocument(dbName, collectionName, json);
			}
			return new Storage(saved);
		}

		private List<Storage.JSONDocument> Collection(string dbName, string collectionName)
		{
			string name = dbName + "/" + collectionName;
			List<Storage.JSONDocument> docs;
			if (!collections.TryGetValue(name, out docs))
			{
				docs = new List<Storage.JSONDocument>();
				collections[name] = docs;
			}
			return docs;
		}

		private static App42NotFoundException NoDocuments(string dbName, string collectionName, string condition)
		{
			return new App42NotFoundException("No documents in " + dbName + "/" + collectionName + condition + ".", 2601);
		}

		private static bool Matches(Storage.JSONDocument doc, string key, string value)
		{
			JToken token = Parse(doc.GetJsonDoc())[key];
			if (token == null)
			{
				return false;
			}
			string text = token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
			return text == value;
		}

		private static JObject Parse(string json)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				return JObject.Load(reader);
			}
		}

		#endregion

		#region users

		public User CreateUser(string userName, string password, string email)
		{
			if (passwords.ContainsKey(userName))
			{
				throw new App42BadParameterException("The user " + userName + " already exists.", 2001);
			}
			passwords[userName] = password;
			emails[userName] = email;
			return NewUser(userName, null);
		}

		/// <summary>Checks the password and opens a new session.</summary>
		public User Authenticate(string userName, string password)
		{
			if (!passwords.ContainsKey(userName))
			{
				throw new App42NotFoundException("The user " + userName + " does not exist.", 2000);
			}
			if (passwords[userName] != password)
			{
				throw new App42BadParameterException("The password of user " + userName + " does not match.", 2002);
			}
			string sessionId = Guid.NewGuid().ToString("N");
			sessions.Add(sessionId);
			return NewUser(userName, sessionId);
		}

		public void Logout(string sessionId)
		{
			if (!sessions.Remove(sessionId))
			{
				throw new App42Exception("The session " + sessionId + " is not valid.", 401, 1401);
			}
		}

		private User NewUser(string userName, string sessionId)
		{
			User user = new User();
			user.userName = userName;
			user.email = emails[userName];
			user.sessionId = sessionId;
			return user;
		}

		#endregion

		#region games and scores

		public Game CreateGame(string gameName)
		{
			if (!games.Add(gameName))
			{
				throw new App42BadParameterException("The game " + gameName + " already exists.", 3000);
			}
			return new Game(new List<Game.Score>());
		}

		/// <summary>Adds a score of the user to an existing game.</summary>
		public Game SaveUserScore(string gameName, string userName, double value)
		{
			CheckGame(gameName);
			Game.Score score = new Game.Score(gameName, userName, value);
			scores.Add(score);
			return new Game(new List<Game.Score> { score });
		}

		/// <summary>The user's most recently saved score, in whichever game.</summary>
		public Game GetLastGameScore(string userName)
		{
			Game.Score last = scores.LastOrDefault(score => score.userName == userName);
			if (last == null)
			{
				throw new App42NotFoundException("The user " + userName + " has no scores.", 3004);
			}
			return new Game(new List<Game.Score> { last });
		}

		private void CheckGame(string gameName)
		{
			if (!games.Contains(gameName))
			{
				throw new App42NotFoundException("The game " + gameName + " does not exist.", 3002);
			}
		}

		#endregion

		#region avatars

		internal Avatar CreateAvatar(string avatarName, string userName)
		{
			// No image is uploaded or stored, unlike the App42 avatar service, which keeps the
			// uploaded file. The URL only names a path under FILE_URL_BASE built from the escaped
			// user and avatar names.
			Avatar avatar = new Avatar(avatarName, userName, FILE_URL_BASE + "avatars/" + Uri.EscapeDataString(userName) + "/" + Uri.EscapeDataString(avatarName));
			avatars[userName + "/" + avatarName] = avatar;
			return avatar;
		}

		internal Avatar GetAvatar(string avatarName, string userName)
		{
			Avatar avatar;
			if (!avatars.TryGetValue(userName + "/" + avatarName, out avatar))
			{
				throw new App42NotFoundException("The avatar " + avatarName + " of user " + userName + " does not exist.", 1700);
			}
			return avatar;
		}

		internal Avatar DeleteAvatar(string avatarName, string userName)
		{
			Avatar avatar = GetAvatar(avatarName, userName);
			avatars.Remove(userName + "/" + avatarName);
			return avatar;
		}

		#endregion
	}
}
