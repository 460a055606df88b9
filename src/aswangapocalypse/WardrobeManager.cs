/*
 * Holds the catalog of 24 suits and each suit's ownership state, persisted through ObscuredPrefs.
 * Built-in tables supply names, descriptions, prices and power-up values; only the status of each
 * suit (0 not owned, 1 owned, 2 equipped) is read back from storage. InitItems must run first: on
 * first launch it seeds storage through SetWardrobes, and either way it ends in GetWardrobeItems,
 * which fills the public arrays that the getters, purchase and equip methods index into. Every
 * status change rewrites all statuses through SaveWardrobesBoughtByPlayers.
 */
using UnityEngine;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse {
	public class WardrobeManager:IWardrobeManager {
	
		public enum EQUIPTYPE {
			HEAD,
			BODY,
			LEGS
		};
		
		/// <summary>
		/// These public arrays stay null until GetWardrobeItems runs; each is indexed by catalog
		/// index 0 to totalCount-1.
		/// </summary>
		public int[] id;
		public int[] prices;
		public int[] isAquired;
		public string[] names;
		public string[] description;
		public int[] powerUpId;
		public string[] powerUpDesc;
		/// <summary>
		/// Prefix for every storage key; a key is prefix + index + field, so index 0's name key is
		/// "SUIT_10name" and index 9's status key is "SUIT_109aquired".
		/// </summary>
		private string[] inventoryNames = {
			"SUIT_1",				
			"SUIT_2",				
			"SUIT_3",				
			"SUIT_4",				
			"SUIT_5",				
			"SUIT_6",				
			"SUIT_7",				
			"SUIT_8",				
			"SUIT_9",	
			"SUIT_10",
			"SUIT_11",
			"SUIT_12",
			"SUIT_13",
			"SUIT_14",
			"SUIT_15",
			"SUIT_16",
			"SUIT_17",
			"SUIT_18",
			"SUIT_19",
			"SUIT_20",
			"SUIT_21",
			"SUIT_22",
			"SUIT_23",
			"SUIT_24"
		};
		public enum inventoryKeys {
			SUIT_1,
			SUIT_2,
			SUIT_3,
			SUIT_4,
			SUIT_5,
			SUIT_6,
			SUIT_7,
			SUIT_8,
			SUIT_9,
			SUIT_10,
			SUIT_11,
			SUIT_12,
			SUIT_13,
			SUIT_14,
			SUIT_15,
			SUIT_16,
			SUIT_17,
			SUIT_18,
			SUIT_19,
			SUIT_20,
			SUIT_21,
			SUIT_22,
			SUIT_23,
			SUIT_24
		};
		/// <summary>
		/// Copied per index into powerUpId; GetPowerUpId returns the entry for a catalog index.
		/// </summary>
		private int[] powerUpTable = {
			0,
			0,
			0,
			0,
			7,
			5,
			9,
			8,
			3,
			6,
			4,
			10,
			11,
			12,
			13,
			14,
			15,
			16,
			17,
			18,
			19,
			23,
			20,
			22
		};
		private string[] powerUpDescription = {
			"+1",//1
			"+1",//2
			"+1",//3
			"+1",//4
			"+1",//5 
			"+1",//6
			"+1",//7
			"+1",//8
			"+1",//9
			"+1",//10
			"+1",//11
			"+1",//12
			"+1",//13
			"+1",//14
			"+1",//15
			"+1",//16
			"+1",//17
			"+1",//18
			"+1",//19
			"+1",//20
			"+1",//21
			"+1",//22
			"+1",//23
			"+1"//24
		};
		/// <summary>
		/// This table and the other per-suit tables must stay the same length and order, because
		/// totalCount comes from this one and every loop reads all of them at the same index; a
		/// shorter table throws IndexOutOfRangeException.
		/// </summary>
		private string[] savedNames = {
			"Casual Wear",//1
			"Sports Wear",//2
			"Formal Wear",//3
			"URCC",//4
			"Farmer",//5
			"Karate Kid",//6
			"Gladiator",//7
			"Basketball Player",//8
			"Football Player",//9
			"Super Hero",//10
			"Freddy Krueger",//11
			"Police",//12
			"Agent",//13
			"Baby",//14
			"Egyptian",//15
			"Goliath",//16
			"Punk",//17
			"Ninja",//18
			"Nerd",//19
			"Luchador",//20
			"Mummy",//21
			"Wizard",//22
			"Woodstock",//23
			"Sentai"//24
		};
		
		private string[] wardrobeUrl = {
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png",
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png", 
			"http://cdn.shephertz.com/repository/files/YOUR_APP_HASH/YOUR_FOLDER_HASH/Casual.png" 
		};
		public int totalCount {get;set;}
		private string[] savedDesc = {
			"Effect:\nNone",//1
			"Effect:\nNone",//2
			"Effect:\nNone",//3
			"Effect:\nNone",//4
			"Effect:\n1 [Health] ready for use",//5 
			"Effect:\n+0.5 seconds on [PoW] effect",//6
			"Effect:\n1 [Bomb] ready for use",//7
			"Effect:\n1 [Slow Time] ready for use",//8
			"Effect:\n+1 second on [Slow Time] effect",//9
			"Effect:\n+1 second on [PoW] effect",//10
			"Effect:\n+2 seconds on [Slow Time] effect",//11
			"Effect:\n1 [Slow Time]  ready for use\n1 [Health] ready for use",//12
			"Effect:\n2 [Bomb] ready for use",//13
			"Effect:\n2 [Health] ready for use",//14
			"Effect:\n2 [Slow Time] ready for use",//15
			"Effect:\n1 [Bomb] ready for use\n1 [Health] ready for use",//16
			"Effect:\n1 [Bomb] ready for use\n1 [Slow Time] ready for use",//17
			"Effect:\n1 [Bomb] ready for use\n 2 [Slow Time] ready for use",//18
			"Effect:\n1 [Slow Time] ready for use\n2 [Health] ready for use",//19
			"Effect:\n3 [Bomb] ready for use",//20
			"Effect:\n1 [Bomb] ready for use\n2 [Health] ready for use",//21
			"Effect:\n+1.5 seconds on [PoW]",//22
			"Effect:\n3 [Slow Time] ready for use",//23
			"Effect:\n[Bomb] affects whole stage"//24
		};
		
		private int[] savedPrice = {
			750, //1
			750, //2
			750, //3
			750, //4
			1500, //5 
			1500, //6
			1500, //7
			1500, //8
			1500, //9
			3000, //10
			3000, //11
			3000, //12
			3000, //13
			3000, //14
			3000, //15
			3000, //16
			3000, //17
			4500, //18
			4500, //19
			4500, //20
			4500, //21
			4500, //22
			4500, //23
			6000 //24
		};
		/// <summary>
		/// All zeros, so SetWardrobes stores every suit as not owned.
		/// </summary>
		private int[] savedAquired = new int[24];
		
		public void InitItems() {

			// The first suit's name key marks storage as seeded: if it is present, the stored
			// statuses are loaded; if it is absent, defaults are written first.
			if(ObscuredPrefs.HasKey(inventoryNames[0]+"0"+"name")) {
				GetWardrobeItems();
				return;
			}
			SetWardrobes();
			
		}
		public void GetWardrobeItems() {
			
			totalCount = savedNames.Length;
			
			id 			= new int[totalCount];
			names 		= new string[totalCount];
			description	= new string[totalCount];
			prices 		= new int[totalCount];
			isAquired	= new int[totalCount];
			powerUpId   = new int[totalCount];
			powerUpDesc   = new string[totalCount];
			
			for(int i = 0; i < totalCount; i++) {
				names[i] = savedNames[i];
				description[i] = (savedDesc[i]);
				id[i] = (i);
				prices[i] = (savedPrice[i]);
				// Only the status comes from storage; names, prices and descriptions come from the
				// tables on every load, so editing a table changes what existing saves show.
				isAquired[i] = ObscuredPrefs.GetInt(inventoryNames[i]+ (i).ToString() +"aquired");
				powerUpDesc[i] = powerUpDescription[i];
				powerUpId[i] = powerUpTable[i];
				if( string.IsNullOrEmpty( names[i] ) ) {
					names[i] = savedNames[i];
					prices[i] = savedPrice[i] ;
					id[i] = (i);
				}
			}
				
			// Writes the loaded statuses straight back, so every status key exists after loading.
			SaveWardrobesBoughtByPlayers();
				
	
		}
		
		/// <summary>
		/// Writes defaults for every suit, including the name key that InitItems checks, then
		/// loads; of these keys, only the status keys are read back later.
		/// </summary>
		public void SetWardrobes() {
		
			totalCount = savedNames.Length;
			
			for(int i = 0; i < totalCount; i++) {
				ObscuredPrefs.SetString(inventoryNames[i]+ (i).ToString() +"name",savedNames[i]);
				ObscuredPrefs.SetString(inventoryNames[i]+ (i).ToString() +"desc",savedDesc[i]);
				ObscuredPrefs.SetInt(inventoryNames[i] + (i).ToString()  +"id",i);
				ObscuredPrefs.SetInt(inventoryNames[i] + (i).ToString()  +"price",savedPrice[i]);
				ObscuredPrefs.SetInt(inventoryNames[i] + (i).ToString()  +"aquired",savedAquired[i]);
			}
			
			GetWardrobeItems();
		}
		
		public string GetNameByIndex(int x) {
			return names[x];
		}
		
		public string GetDescriptionByIndex(int x) {
			return description[x];
		}
		
		public int GetPriceByIndex(int x) {
			return prices[x];
		}
		
		public int GetIDByIndex(int x) {
			return id[x];
		}
		
		public int GetPowerUpId(int x) {
			return powerUpId[x];
		}
		
		public int GetAquiredStatusByIndex(int x) {
			return isAquired[x];
		}
		
		/// <summary>
		/// Returns 0 for every index, so all rows report the same equip type.
		/// </summary>
		public int GetEquipTypeByIndex(int x) {
		
			return 0;
		}
		
		/// <summary>
		/// Fails without charging when the "InventoryCoins" key is missing or the balance is below
		/// the price. For example, 1000 coins and a price of 750 leave 250 coins and status 1. The
		/// current status is not checked here; the view calls this only for status 0 rows.
		/// </summary>
		public bool BuyWardrobe(int x) {
			if(ObscuredPrefs.HasKey("InventoryCoins")) {
				
				int n = ObscuredPrefs.GetInt("InventoryCoins");
				
				if(n < prices[x])
					return false;
				
				n = n - prices[x];
				ObscuredPrefs.SetInt("InventoryCoins", n);
				isAquired[x] = 1;
				SaveWardrobesBoughtByPlayers();
				return true;
			}
			
			return false;
		}
		
		public string GetStringURLByIndex(int x) {
			return wardrobeUrl[x];
		}
		
	    /// <summary>
	    /// Sets only this suit; the view demotes the previously equipped suit by calling
	    /// UnEquipWardrobe on the other owned rows.
	    /// </summary>
	    public void EquipWardrobe(int x) {
			isAquired[x] = 2;
			SaveWardrobesBoughtByPlayers();
		}
		
		public void UnEquipWardrobe(int x) {
			isAquired[x] = 1;
			SaveWardrobesBoughtByPlayers();
		}
		
	    /// <summary>
	    /// Requires isAquired to be filled, and rewrites the status of every suit rather than only
	    /// the changed one.
	    /// </summary>
	    public void SaveWardrobesBoughtByPlayers() {
		
		    totalCount = savedNames.Length;
		
		    for(int i = 0; i < totalCount; i++) {
			    ObscuredPrefs.SetInt(inventoryNames[i] + (i).ToString() +"aquired",isAquired[i]);
		    }
            Debug.Log("WARDROBE SAVED");
	    }
		
	}
}
