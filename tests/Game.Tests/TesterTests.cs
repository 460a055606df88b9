/*
 * Drives the App42 and Bitcoin test screens through text commands sent to Host, which press their
 * GUI buttons and step frames. Each test then checks up to three outputs: the text lines of the
 * last GUI pass, the captured log, and documents read back from App42Backend under an app's API
 * key. Every test begins with Start, which launches the scene, presses the screen's reset and
 * empties the log, so assertions only see that test's output. StartApp42, StartFacebook and
 * StartBitcoin add button presses on top of Start, and Tester exposes the live screen component so
 * fields can be set between commands.
 */
using System;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using Example;
using Newtonsoft.Json.Linq;
using soltalor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The two test screens of src/soltalor, driven by their OnGUI buttons; results read from the
	/// screen, the log (Debug.Log goes to the console) and the App42 stand-in's data.
	/// </summary>
	public class TesterTests : ConsoleLog
	{
		// The screen's own reset clears what an earlier test's screen left in the statics (its
		// sign-in flag, the service APIs); then the log starts empty.
		void Start(string mode, string www = null)
		{
			// Passing www replaces the default OnlineFolder; App42ErrorPathsFailWithoutAResult
			// passes OfflineFolder to make initialization fail.
			Host.Start(mode, null, www ?? Host.OnlineFolder);
			Do("press reset", "frames 2");
			// Clearing the log only after the reset frames keeps reset's own output out of every
			// test's assertions.
			log.GetStringBuilder().Clear();
		}

		// The App42 screen with its ACL column (app 1) initialized.
		void StartApp42()
		{
			Start(Scenes.APP42_TESTER);
			// Three frames give the service API creation time to finish; the unsuffixed button
			// starts app 1, while the "#2" press starts app 0, as
			// InitializeApp42StartsEachColumnsApp shows.
			Do("press initialize app42", "frames 3");
		}

		void StartFacebook()
		{
			StartApp42();
			// Facebook init and login run after App42 is initialized, because the login ends by
			// linking to App42, as FacebookInitLoginAndLink checks.
			Do("press FB - init fb", "press FB - login", "frames 3");
		}

		/// <summary>
		/// Commands run in the given order, so a "frames N" entry steps the engine after every
		/// press listed before it.
		/// </summary>
		static void Do(params string[] commands)
		{
			foreach (string command in commands)
				Host.Command(command);
		}

		// The App42 screen's Inspector values, which a player does not type, are set here.
		static LANRITORApp42PluginTester Tester
		{
			// Casts the component found by name, so a component of another type under that name
			// throws instead of yielding null.
			get { return (LANRITORApp42PluginTester)Host.Active("LANRITORApp42PluginTester"); }
		}

		static string Screen()
		{
			// The most recent GUI pass is joined with newlines, so Contains matches any single
			// label such as "[Button] retry", or part of one.
			return string.Join("\n", Engine.LastGuiPass);
		}

		static App42Backend App(LANRITORApp42PluginConfig.APPS app)
		{
			// The enum value indexes apiKeys, so data is looked up under the same key the screen's
			// app uses.
			return App42Backend.ForApp(LANRITORApp42PluginConfig.apiKeys[(int)app]);
		}

		static JObject OnlyDoc(Storage storage)
		{
			// The test fails unless exactly one document matched; that document's JSON is then
			// parsed so its fields can be read with the indexer.
			Assert.Single(storage.GetJsonDocList());
			return JObject.Parse(storage.GetJsonDocList()[0].GetJsonDoc());
		}

		// ---- App42 screen ----

		[Fact]
		public void SignInOpensTheScreenAndPushCallbacksReachIt()
		{
			Start(Scenes.APP42_TESTER);
			Assert.Contains("[Button] initialize app42", Screen());

			// The push callbacks are called without initializing App42 first; one frame lets the
			// screen redraw with the stored token.
			Do("call LANRITORApp42Plugin.OnPushDeviceToken token-1", "call LANRITORApp42Plugin.OnPushNotificationReceived hello", "frames 1");
			Assert.Contains("device key: token-1", Screen());
			Assert.Contains("App42 push init finished: token-1", log.ToString());
			Assert.Contains("App42 push receive finished: hello", log.ToString());
			NoExceptionLogged();
		}

		[Fact]
		public void RetryReplaysAFailedCallThreeTimesAndResetStartsOver()
		{
			StartApp42();
			// The four failures counted below are the second create press plus three retries.
			Do("press create new user", "press create new user", "frames 1");
			Assert.Contains("[Button] retry", Screen());

			Do("press retry", "press retry", "press retry", "frames 1");
			// Splitting on the message gives one more piece than there are occurrences, hence the
			// -1: four occurrences give five pieces.
			Assert.Equal(4, log.ToString().Split("failed to create new user").Length - 1);
			Assert.Contains("ERROR, retried multiple times already", log.ToString());
			// After the third retry the retry button is gone.
			Assert.DoesNotContain("[Button] retry", Screen());

			Do("press reset", "frames 2");
			// Reset removes the app 1 service API for guestUser, so the screen is back at its
			// initialize button.
			Assert.False(LANRITORApp42Plugin.IsAppInitialized("guestUser", (int)LANRITORApp42PluginConfig.APPS.CRITTERCAMP_TEST_ACL));
			Assert.Contains("[Button] initialize app42", Screen());
		}

		[Fact]
		public void InitializeApp42StartsEachColumnsApp()
		{
			Start(Scenes.APP42_TESTER);
			Do("press initialize app42#2", "frames 3");
			Assert.Contains("successfully created app42 serviceApiDictionaryKey: guestUser:0", log.ToString());
			Do("press initialize app42", "frames 3");
			Assert.Contains("successfully created app42 serviceApiDictionaryKey: guestUser:1", log.ToString());
			// Each initialized column shows its own runonce button, so two appear once both apps
			// are started.
			Assert.Equal(2, Engine.LastGuiPass.Count(line => line == "[Button] initialize app backend (runonce)"));
		}

		[Fact]
		public void BackendInitStoresTheVersionThatTheClientIsCheckedAgainst()
		{
			StartApp42();
			Do("press initialize app backend (runonce)", "press check client version", "frames 1");
			// The runonce init writes the document whose dataContent is clientVersion into
			// AdminTest of MONSTERS; its win_ver is what the check compares with
			// testClientVersion.
			Assert.Equal("0.0.1", (string)OnlyDoc(App(LANRITORApp42PluginConfig.APPS.CRITTERCAMP_TEST_ACL).FindDocumentByKeyValue("MONSTERS", "AdminTest", "dataContent", "clientVersion"))["win_ver"]);
			Assert.Contains("client versions match", log.ToString());

			// Changing the Inspector value after the init makes the next check see a mismatch
			// without touching stored data.
			Tester.testClientVersion = "0.0.2";
			Do("press check client version", "frames 1");
			Assert.Contains("client versions do not match", log.ToString());
		}

		[Fact]
		public void CreateLogOutAndLogInAUser()
		{
			StartApp42();
			Tester.newUserName = "ann";
			Tester.newUserPassword = "pw";
			Do("press create new user", "frames 2");
			Assert.Contains("latest created/logged in username: ann", Screen());

			Do("press logout user (app42)", "frames 1");
			// Logging out removes the shown username.
			Assert.DoesNotContain("latest created/logged in username: ann", Screen());

			Tester.loginUserName = "ann";
			Tester.loginUserPassword = "pw";
			Do("press login user (app42)", "frames 1");
			Assert.Contains("latest created/logged in username: ann", Screen());
			Assert.Contains("successfully logged in user ann", log.ToString());
		}

		[Fact]
		public void UserDataIsSavedAndReadBack()
		{
			StartApp42();
			Do("press create new user", "frames 2");
			Tester.dummyDataValue = "v1";
			Do("press update/save test user data", "press get test user data", "frames 1");
			// The stored document keyed testKey holds the value set on the tester, and the same
			// value comes back in the log.
			Assert.Equal("v1", (string)OnlyDoc(App(LANRITORApp42PluginConfig.APPS.CRITTERCAMP_TEST_ACL).FindDocumentByKeyValue("MONSTERS", "TestCollection", "dataKey", "testKey"))["dataValue"]);
			Assert.Contains("data retrieved: dataKey: testKey, dataValue: v1", log.ToString());
		}

		[Fact]
		public void FileUrlIsThatOfTheVersionedName()
		{
			StartApp42();
			Do("press test get file", "frames 1");
			// The expected URL is FILE_URL_BASE, then files/, then the name with _2 appended.
			Assert.Contains("url: " + App42Backend.FILE_URL_BASE + "files/levels.json_2", log.ToString());
		}

		[Fact]
		public void PushRegisterSendAndUnregister()
		{
			StartApp42();
			// A device token and a signed-in user are both in place before the register press, and
			// unregistering runs last.
			Do("call LANRITORApp42Plugin.OnPushDeviceToken token-2", "press create new user", "frames 2",
				"press register device token", "press send notification to user", "press unregister all user devices", "frames 1");
			Assert.Contains("\"deviceToken\":\"token-2\"", log.ToString());
			// The sent payload names the user tester rather than guestUser.
			Assert.Contains("push notification data: {\"success\":true,\"userName\":\"tester\",\"message\":\"sending test notification\"}", log.ToString());
			Assert.Contains("successfully unregistered all devices", log.ToString());
		}

		[Fact]
		public void FacebookInitLoginAndLink()
		{
			StartFacebook();
			// FB.UserId, set by the login, appears both on screen and in the link message.
			Assert.True(FB.IsLoggedIn);
			Assert.Contains("finished login and app42 linking", log.ToString());
			Assert.Contains("fbid: " + FB.UserId, Screen());

			Do("press FB - store/link fb user to app42", "frames 1");
			Assert.Contains("successfully linked user: guestUser to fbid: " + FB.UserId, log.ToString());
		}

		[Fact]
		public void FacebookSharesLinkPictureStatusAndWallPost()
		{
			StartFacebook();
			Do("press FB - share link on fb", "press FB - share link on fb with pic", "press FB - update status", "press FB - post to wall", "frames 1");
			foreach (string done in new[] { "shared fb link", "shared fb link with pic", "updated fb status", "posted to fb wall" })
				Assert.Contains("successfully " + done, log.ToString());
			// Besides the four success messages, no exception may reach the log.
			NoExceptionLogged();
		}

		[Fact]
		public void AvatarIsCreatedReadAndDeleted()
		{
			StartFacebook();
			Do("press FB - update avatar", "press FB - get avatar", "frames 1");
			Assert.Contains("successfully got avatar: Avatar name: testAvatar, userName: guestUser", log.ToString());

			Do("press FB - delete avatar", "press FB - get avatar", "frames 1");
			Assert.Contains("successfully deleted avatar: Avatar name: testAvatar", log.ToString());
			// After deletion, reading the avatar again fails with App42NotFoundException.
			Assert.Contains("failed to get avatar: App42NotFoundException", log.ToString());
		}

		[Fact]
		public void App42ErrorPathsFailWithoutAResult()
		{
			// With www at OfflineFolder, initialization fails and app 1 stays uninitialized for
			// guestUser.
			Start(Scenes.APP42_TESTER, Host.OfflineFolder);
			Do("press initialize app42", "frames 3");
			Assert.Contains("failed to create app42 serviceApiDictionaryKey", log.ToString());
			Assert.False(LANRITORApp42Plugin.IsAppInitialized("guestUser", (int)LANRITORApp42PluginConfig.APPS.CRITTERCAMP_TEST_ACL));

			// A fresh online start, but the version check runs without the runonce init that
			// stores the version document, so it fails.
			Start(Scenes.APP42_TESTER);
			Do("press initialize app42", "frames 3", "press check client version", "frames 1");
			Assert.Contains("failed to check client versions", log.ToString());

			// An empty token makes registration fail even though a user is signed in.
			LANRITORApp42Plugin.pushDeviceToken = string.Empty;
			Do("press create new user", "frames 2", "press register device token", "frames 1");
			Assert.Contains("failed to register device", log.ToString());

			Do("press logout user (app42)");
			// The user is logged out first, so a wrong password leaves no username on screen.
			Tester.loginUserPassword = "wrong";
			Do("press login user (app42)", "frames 1");
			Assert.Contains("failed to log in user", log.ToString());
			Assert.DoesNotContain("latest created/logged in username", Screen());
		}

		// ---- Bitcoin screen ----

		void StartBitcoin()
		{
			Start(Scenes.BITCOIN_TESTER);
			// Here the initialize button starts app 2 for bitcoinUser.
			Do("press initialize app42", "frames 3");
		}

		[Fact]
		public void BitcoinInitializeStartsTheWalletApp()
		{
			StartBitcoin();
			Assert.Contains("successfully created app42 serviceApiDictionaryKey: bitcoinUser:2", log.ToString());
			Assert.Contains("[Button] get bank data", Screen());
		}

		[Fact]
		public void TestBackendIsSeededWithUsersAndScores()
		{
			StartBitcoin();
			// Sixty frames leave room for the seeding and for the score walk over all users.
			Do("press initialize test backend (runonce - test only)", "frames 60");
			Assert.Contains("finished creating test user data", log.ToString());
			// each of the 15 users has no score yet, so one is saved, and the walk goes on to its end
			Assert.Equal(15, log.ToString().Split(" has no scores.").Length - 1);
			Assert.Contains("finished getting/setting user scores", log.ToString());
		}

		[Fact]
		public void AppBackendInitStoresTheBank()
		{
			StartBitcoin();
			Do("press initialize app backend (runonce)", "frames 10");
			Assert.Contains("successfully initialized app backend", log.ToString());
			JObject bank = OnlyDoc(App(LANRITORApp42PluginConfig.APPS.BITCOIN_WALLET).FindDocumentByKeyValue("WALLET", "BANK", "name", "lanritor"));
			// The bank starts with amount "0", stored as a string.
			Assert.Equal("0", (string)bank["amount"]);
		}

		[Fact]
		public void TheBanksAmountIsShownInBitcoinsAtTheRateInTheWwwFolder()
		{
			StartBitcoin();
			Do("press initialize app backend (runonce)", "frames 10", "press get bank data", "frames 5");
			Assert.Contains("loaded bank data: name: lanritor, amount: 0", log.ToString());
			Assert.Contains("bitcoins available: 0 bitcoins", Screen());

			// Writing the bank document directly gives the next read a nonzero amount; its bitcoin
			// figure depends on the rate file in the www folder.
			App(LANRITORApp42PluginConfig.APPS.BITCOIN_WALLET).SaveOrUpdateDocumentByKeyValue("WALLET", "BANK", "name", "lanritor", "{'name':'lanritor','amount':'100'}");
			Do("press get bank data", "frames 5");
			Assert.Contains("bitcoins available: " + 0.001634f + " bitcoins", Screen());
		}

		[Fact]
		public void ExchangeStoresAWalletRequest()
		{
			StartBitcoin();
			// set commands fill the screen's text fields before the exchange button is pressed.
			Do("set LANRITORBitcoinPluginTester.guiCurrBitCoinAmount 2", "set LANRITORBitcoinPluginTester.guiBitCoinAddress addr-1", "press exchange bits for in-app currency", "frames 1");
			Assert.Contains("successfully saved bitcoin transaction", log.ToString());
		}

		[Fact]
		public void AwardTopRankersRunsTheCustomCode()
		{
			StartBitcoin();
			Do("press test custom code - awardtoprankers", "frames 3", "press test custom code - awardtoprankers", "frames 3");
			Assert.Equal(2, log.ToString().Split("successfully ran custom code awardtoprankers").Length - 1);
			// Two runs log success twice, but the target app's service API is created only once.
			Assert.Equal(1, log.ToString().Split("successfully created serviceapi for target app").Length - 1);
		}

		[Fact]
		public void BitcoinErrorPathsStoreNothing()
		{
			StartBitcoin();
			// A non-numeric amount is rejected before any transaction, so neither a saved nor a
			// failed transaction is logged.
			Do("set LANRITORBitcoinPluginTester.guiCurrBitCoinAmount lots", "press exchange bits for in-app currency", "frames 1");
			Assert.Contains("ERROR - non-float amount passed", log.ToString());
			Assert.DoesNotContain("bitcoin transaction", log.ToString());

			// Without the runonce init there is no bank document, so loading fails and the screen
			// offers retry instead of an amount.
			Do("press get bank data", "frames 1");
			Assert.Contains("failed to load bank data", log.ToString());
			Assert.Contains("[Button] retry", Screen());
			Assert.DoesNotContain("bitcoins available", Screen());
		}
	}
}
