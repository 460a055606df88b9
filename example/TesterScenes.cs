using soltalor;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The two test screens of src/soltalor: scene 0 is one object holding the tester and the
	/// plug-in components it needs, all on that object so LANRITORPlugin.Awake sets their flags.
	/// The testers reset with Application.LoadLevel(0), which builds the same screen again.
	/// </summary>
	public static class TesterScenes
	{
		/// <summary>
		/// The text fields that the screens' OnGUI draws, as `set` names them (the App42 screen draws none).
		/// </summary>
		public static readonly string[] TextFields = {
			"LANRITORBitcoinPluginTester.guiCurrBitCoinAmount",
			"LANRITORBitcoinPluginTester.guiBitCoinAddress"
		};

		/// <summary>
		/// What the native push plug-in's messages call, as `call` names them.
		/// </summary>
		public static readonly string[] Clicks = {
			"LANRITORApp42Plugin OnPushDeviceToken OnPushNotificationReceived"
		};

		public static void Register(string mode)
		{
			if (mode == Scenes.APP42_TESTER)
				Engine.RegisterScene(0, App42Tester);
			else
				Engine.RegisterScene(0, BitcoinTester);
		}

		static void App42Tester()
		{
			GameObject go = new GameObject("LANRITORApp42PluginTester");
			LANRITORApp42PluginTester tester = go.AddComponent<LANRITORApp42PluginTester>();
			go.AddComponent<LANRITORApp42Plugin>();
			go.AddComponent<LANRITORFacebookPlugin>();
			// the Inspector values (not drawn by the screen, so a player does not type them)
			tester.testClientVersion = "0.0.1";
			tester.newUserName = "tester";
			tester.newUserPassword = "secret";
			tester.newUserEmail = "tester@mail.example";
			tester.loginUserName = "tester";
			tester.loginUserPassword = "secret";
			tester.dummyDataKey = "testKey";
			tester.dummyDataValue = "testValue";
			tester.fileNameToGet = "levels.json";
			tester.fileNameToGetVersion = "2";
			tester.fbLinkPostLink = "http://www.example.com/";
			tester.fbLinkPostMessage = "test link";
			tester.fbLinkPostPicUrl = "http://www.example.com/pic.png";
			tester.fbLinkPostFileName = "pic.png";
			tester.fbLinkPostDescription = "test picture";
			tester.fbUpdateStatusStr = "test status";
			tester.fbPostToWallLocalFileName = "wall.png";
			tester.fbPostToWallLocalFilePath = "/tmp/wall.png";
			tester.avatarName = "testAvatar";
			tester.avatarDescription = "test avatar";
		}

		static void BitcoinTester()
		{
			GameObject go = new GameObject("LANRITORBitcoinPluginTester");
			go.AddComponent<LANRITORBitcoinPluginTester>();
			go.AddComponent<LANRITORApp42Plugin>();
			go.AddComponent<LANRITORBitcoinPlugin>();
		}
	}
}
