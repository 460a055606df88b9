/// <summary>
/// Holds per-app App42 settings as parallel five-element arrays indexed by the number of an APPS
/// member, plus single collection and service names shared by every app. Callers cast an APPS
/// member to int and read that slot from each array, so the enum order and the order of every array
/// must stay in step. Adding an app means growing the enum and all arrays together; a missing slot
/// throws IndexOutOfRangeException when read.
/// </summary>
public static class LANRITORApp42PluginConfig
{
		/// <summary>
		/// Index of the active app as an APPS number; starts at the first entry.
		/// </summary>
		public static int currentApp = 0;

		/// <summary>
		/// Each member's number is its slot in every array below, e.g. BITCOIN_WALLET = 2 reads
		/// adminUserName[2].
		/// </summary>
		public enum APPS
		{
				CRITTERCAMP_TEST = 0,
				CRITTERCAMP_TEST_ACL = 1,
				BITCOIN_WALLET = 2,
				OH_CROP = 3,
				OH_CROP_QA = 4,
		}

		/// <summary>
		/// Per-app flag; only slot 1 is true.
		/// </summary>
		public static bool[] isACLApp = new bool[ 5 ] { false, // CRITTER_TEST,			0
                                                                true, // CRITTER_TEST_ACL,                 1
                                                                false, // BITCOIN_WALLET, 					2
                                                                false, // OH_CROP,                      3
                                                                false }; // OH_CROP_QA,                4
	
/// <summary>
/// App42 API key per app, one entry in APPS order.
/// </summary>
public static string[] apiKeys = new string[5] {"YOUR_APP42_API_KEY_0", // CRITTER_TEST,			0
                                                    "YOUR_APP42_API_KEY_1", // CRITTER_TEST_ACL,		1
                                                    "YOUR_APP42_API_KEY_2", // BITCOINWALLET				2
                                                    "YOUR_APP42_API_KEY_3", // OH_CROP						3
                                                    "YOUR_APP42_API_KEY_4"};// OH_CROP_QA,            4

/// <summary>
/// Secret key per app, paired by index with apiKeys.
/// </summary>
public static string[] secretKeys = new string[5] {"YOUR_APP42_SECRET_KEY_0", // CRITTER_TEST,			0
                                                       "YOUR_APP42_SECRET_KEY_1", // CRITTER_TEST_ACL,	1
                                                       "YOUR_APP42_SECRET_KEY_2", // BITCOINWALLET				2
                                                       "YOUR_APP42_SECRET_KEY_3", // OH_CROP,						3
                                                       "YOUR_APP42_SECRET_KEY_4"}; // OH_CROP_QA,           4

/// <summary>
/// All five slots start as string.Empty; the array is public and writable, so entries can be
/// assigned at run time.
/// </summary>
public static string[] adminKeys = new string[5] {  string.Empty, 	// CRITTERCAMP_TEST,		0
                                                        string.Empty, 		// CRITTERCAMP_TEST_ACL		1
                                                        string.Empty,		// BITCOIN_WALLET			2
                                                        string.Empty,		// OH_CROP					3
                                                        string.Empty };		// OH_CROP_QA,          4

/// <summary>
/// Admin user per app; LANRITORBitcoinPlugin.Awake reads the BITCOIN_WALLET slot.
/// </summary>
public static string[] adminUserName = new string[5] {  "dontdeleteme", // CRITTERCAMP_TEST,			0
                                                            "acladminuser", 		// CRITTERCAMP_TEST_ACL,	1
                                                            "bitcoinUser", 		// BITCOIN_WALLET,			2
                                                            "dontdeleteme",			// OH_CROP,					3
                                                            "dontdeleteme" };		// OH_CROP_QA,              4

/// <summary>
/// Admin password per app, read at the same index as adminUserName when the bitcoin plugin
/// authenticates.
/// </summary>
public static string[] adminPassword = new string[5] {  "YOUR_ADMIN_PASSWORD", // CRITTERCAMP_TEST,			0
                                                            "YOUR_ACL_ADMIN_PASSWORD", 		// CRITTERCAMP_TEST_ACL,	1
                                                            "YOUR_BITCOIN_ADMIN_PASSWORD", 	// BITCOIN_WALLET,			2
                                                            "YOUR_ADMIN_PASSWORD",			// OH_CROP,					3
                                                            "YOUR_ADMIN_PASSWORD" };		// OH_CROP_QA,	            4

/// <summary>
/// Admin email per app, same indexing as adminUserName.
/// </summary>
public static string[] adminEmail = new string[5] { "admin@mail.example", // CRITTERCAMP_TEST,		0
                                                        "acladmin@mail.example", 	// CRITTERCAMP_TEST_ACL,	1
                                                        "bitcoinadmin@mail.example", // BITCOIN_WALLET,			2
                                                        "admin@mail.example",		// OH_CROP,					3
                                                        "admin@mail.example" };		// OH_CROP_QA,	        4
	
/// <summary>
/// Slots 0 and 1 name one database and slots 3 and 4 another, so those app pairs share storage.
/// </summary>
public static string[] databaseNames = new string[5] { "MONSTERS", // CRITTERCAMP_TEST,			0
                                                           "MONSTERS", 	  // CRITTERCAMP_TEST_ACL,	1
                                                           "WALLET", 		// BITCOIN_WALLET,			2
                                                           "ALIENS",		// OH_CROP,					3
                                                           "ALIENS" };	// OH_CROP_QA,	            4

/// <summary>
/// Every slot holds the same collection name.
/// </summary>
public static string[] adminCollection = new string[5] { "AdminTest", // CRITTERCAMP_TEST,			0
                                                           "AdminTest", 	  // CRITTERCAMP_TEST_ACL,	1
                                                           "AdminTest", 		// BITCOIN_WALLET,			2
                                                           "AdminTest",		// OH_CROP,					3
                                                           "AdminTest" };	// OH_CROP_QA,	            4

	/// <summary>
	/// These names are not indexed by app, so every app sees the same value whatever currentApp is.
	/// </summary>
	public static string LPPlayerCollection = "LPPlayerTest";

		public static string ScoreCollection = "UserDBOhCrop";

	public static string LeaderBoardGame = "TopScoresTestFinal";
	
	public static string BackendCode = "ohcropbackendtest";
	
	public static string BitCoinRewarder = "bitcoinrewarder";
	
	public static string BacnnedChecker = "bannedplayerchecker";
}
