/*
 * Keeps the player's saved state as one SimpleJSON document in a static field, stored as a Base64
 * string under a fixed key through PiUtils. Init loads the stored document, falls back to a
 * built-in default when nothing was loaded, then copies values into PiSettings and the
 * LevelFactory indexes. The properties and Get/Set pairs only read and change the in-memory
 * document, so changes persist only once Save runs. Per-mode values live under a "classic" or
 * "marathon" sub-object picked by the type argument. Most getters catch exceptions and return a
 * default instead.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LocalData {

	public string signature;
}

[System.Serializable]
public class LocalStorage {
	/// <summary>
	/// Default document used when no saved data is loaded: both mode blocks start at level 0 with
	/// an empty grid and time -1.
	/// </summary>
	private static string saveTmp = "{\"full_active\": \"1\",\"sound\": 1,\"music\": 1,\"logined\": 1,\"user_id\": \"unknow\",\"password\": \"unknow\",\"session\": \"unknow\",\"type\": 0,\"coins\": 10,\"expire_at\": \"0\",\"excluded_ids\": [],\"classic\": {\"level\": 0,\"swap\": 10,\"score\": 0,\"high_score\": 0,\"time\": -1.0,\"row\": 0,\"col\": 0,\"grid\": []},\"marathon\": {\"level\": 0,\"swap\": 10,\"score\": 0,\"high_score\": 0,\"time\": -1.0,\"row\": 0,\"col\": 0,\"grid\": []}}";
	public static SimpleJSON.JSONNode instance;

	private const string DATA_KEY = "fakljf00kdlasj";

	/// <summary>
	/// Every per-mode accessor maps CLASSIC to the "classic" key and any other value, not only
	/// MARATHON, to "marathon".
	/// </summary>
	public static int CLASSIC = 0, MARATHON = 1;


	public static void Init() {
		// GetData leaves instance untouched when nothing is stored, so the null check below
		// decides whether the default is parsed.
		GetData ();
		if (instance == null) {
			Debug.Log("test");
			instance = SimpleJSON.JSONNode.Parse(saveTmp);
		}

		Debug.Log("GET: local data loaded");

		// Must run after instance is set, because every getter it calls reads from the document.
		UpdateSettings();
	}

	public static bool ShouldInitGrid(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";

		SimpleJSON.JSONArray arr = instance[key]["grid"].AsArray;

		// True when the saved grid for the mode holds at least one row.
		return arr.Count > 0;

	}

	static void UpdateSettings() {
		/// init PiSettings
		PiSettings.sound 	= sound;
		PiSettings.music 	= music;
		PiSettings.full_active	= full_active;
		PiSettings.type = type;
		PiSettings.coins 	= coins;
		PiSettings.classic_score =  GetScore(CLASSIC);
		PiSettings.classic_high_score = GetHighScore(CLASSIC);
		PiSettings.classic_swap = GetSwap(CLASSIC);
		PiSettings.marathon_score = GetScore(MARATHON);
		PiSettings.marathon_high_score = GetHighScore(MARATHON);
		PiSettings.marathon_swap = GetSwap(MARATHON);
		// The saved level is used directly as a table index, so it must lie within 0..10 for
		// classic and 0..32 for marathon.
		LevelFactory.currentLevelNo = GetLevel(CLASSIC);
		LevelFactory.currentLevel = LevelFactory.levels[LevelFactory.currentLevelNo];
		LevelFactory.currentMarathonLevelNo = GetLevel(MARATHON);
		LevelFactory.currrentMarathonLevel = LevelFactory.marathonLevels[LevelFactory.currentMarathonLevelNo];

		PiSettings.expire_at = expire_at;


			
		///update
		if(DateTime.Compare(PiSettings.expire_at, DateTime.Now) <= 0) {
			PiSettings.expire_at = DateTime.MinValue;
			PiSettings.excluded_ids = new string[0];
			expire_at = PiSettings.expire_at;
			excluded_ids = PiSettings.excluded_ids;
		}

		else {
			PiSettings.excluded_ids = excluded_ids;
		}
		
	}

	
	public static void Save() {
		// Serializes the whole document, so every pending change is stored in one write.
		string dataAsBase64 = instance.SaveToBase64();

		PiUtils.LocalSaveString(DATA_KEY, dataAsBase64);
	}

	
	public static void GetData() {
		string dataAsBase64 = PiUtils.LocalGetString(DATA_KEY);

		// Only replaces instance when a stored string came back.
		if (dataAsBase64 != null) {
			instance = SimpleJSON.JSONNode.LoadFromBase64(dataAsBase64);
		}
	}
	
	
	
	public static void DeleteData() {
		// Removes only the stored copy; the in-memory instance keeps its values.
		PiUtils.RemoveKey(DATA_KEY);
	}




	///// Get Data Item Section
	///
	/////
	public static bool sound {
		get {
			try {
				// Stored as 1 or 0; any other number reads as false, while an exception such as a
				// null instance gives the default of true.
				return (instance["sound"].AsInt == 1) ? true : false;
			} catch(Exception e) {
				return true;
			}
		}
		
		set {
			instance["sound"].AsInt = value ? 1 : 0;
		}
	}
	
	public static bool music {
		get {
			try {
				return (instance["music"].AsInt == 1) ? true : false;
			} catch(Exception e) { 
				return true;
			}
		}
		
		set {
			instance["music"].AsInt = value ? 1 : 0;

		}
	}

	public static bool full_active {
		get {
			try {
				return (instance["full_active"].AsInt == 1) ? true : false;
			} catch(Exception e) { 
				// Unlike sound and music, this flag defaults to off when it cannot be read.
				return false;
			}
		}
		
		set {
			instance["full_active"].AsInt = value ? 1 : 0;
			
		}
	}

	public static bool logined {
		get {
			return (instance["logined"].AsInt == 1) ? true : false;
		}
		
		set {
			instance["logined"].AsInt = value ? 1 : 0;
		}
	}

	public static string userId {
		get {
			// Trimmed on read only; the setter stores the value as given.
			return instance["user_id"].Value.Trim();
		}

		set {
			instance["user_id"].Value = value;
		}
	}

	public static string password {
		get {
			return instance["password"].Value.Trim();
		}
		
		set {
			instance["password"].Value = value;
		}
	}

	public static string session {
		get {
			return instance["session"].Value.Trim();
		}
		
		set {
			instance["session"].Value = value;
		}
	}


	public static int type {
		get {
			try {
				return instance["type"].AsInt;
			} catch(Exception e) {
				return 0;
			}
		}
		
		set {
			instance["type"].AsInt = value;
		}
	}

	public static int coins {
		get {
			try {
				return instance["coins"].AsInt;
            } catch (Exception e) {
				return 0;
			}

		}
		
		set {
			instance["coins"].AsInt = value;
		}
	}


	public static void SetLevel(int level, int type) {
		string key = type == CLASSIC ? "classic" : "marathon";

		instance[key]["level"].AsInt = level;
	}

	public static int GetLevel(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		try {
			return instance[key]["level"].AsInt;
		} catch(Exception e) {
			return 0;
		}
	}

	public static void SetSwap(int swap, int type) {
		string key = type == CLASSIC ? "classic" : "marathon";

		instance[key]["swap"].AsInt = swap;

	}


	public static int GetSwap(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		try {
			return instance[key]["swap"].AsInt;
		} catch(Exception e) {
			return 0;
		}

	}


	public static void SetScore(int score, int type) {
		string key = type == CLASSIC ? "classic" : "marathon";

		instance[key]["score"].AsInt = score;
	}
	
	public static int GetScore(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		try {
			return instance[key]["score"].AsInt;
		} catch(Exception e) {
			return 0;
		}
	}

	public static void SetHighScore(int score, int type) {
		string key = type == CLASSIC ? "classic" : "marathon";

		instance[key]["high_score"].AsInt = score;
	}

	public static int GetHighScore(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		try {
			return instance[key]["high_score"].AsInt;
		} catch(Exception e) { 
			return 0;
		}
	}

	public static void SetRow(int row, int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		
		instance[key]["row"].AsInt = row;
	}

	public static int GetRow(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		try {
			return instance[key]["row"].AsInt;
		} catch(Exception e) {
			return 0;
		}
	}

	public static void SetCol(int col, int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		
		instance[key]["col"].AsInt = col;
	}

	public static int GetCol(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		try {
			return instance[key]["col"].AsInt;
		} catch(Exception e) {
			return 0;
		}
	}

	public static void SetTime(float time, int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		
		instance[key]["time"].AsFloat = time;
	}

	public static float GetTime(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		try {
			return instance[key]["time"].AsFloat;
		} catch(Exception e) {
			return -1;
		}
	}



	public static void SetGrid(int[][] map, int type) {
		string key = type == CLASSIC ? "classic" : "marathon";

		// The grid is replaced with an empty array first, so a null map leaves the mode with no
		// saved grid.
		instance [key] ["grid"] =  new SimpleJSON.JSONArray();
		
		if (map == null)
			return;

		for (int i = 0; i < map.Length; i++) {
			
			SimpleJSON.JSONArray listCol = new SimpleJSON.JSONArray();
			for(int j = 0; j < map[i].Length; j++) {
				// Index -1 appends in SimpleJSON; for example, the map {{1,2},{3}} is stored as
				// [[1,2],[3]], and rows keep their own lengths.
				listCol[-1].AsInt = map[i][j];
			}

			instance [key] ["grid"][-1]= listCol ;
		}

	}

	public static int[][] GetGrid(int type) {
		string key = type == CLASSIC ? "classic" : "marathon";
		try {
			SimpleJSON.JSONArray listRows = instance[key]["grid"].AsArray;
			
			int rowCount = listRows.Count;
			// An empty grid gives null, matching what SetGrid(null) stores.
			if(rowCount == 0) return null;
			int[][] map = new int[rowCount][];


			
			for(int i = 0; i < rowCount; i ++) {
				
				// Each row is rebuilt with its own stored length, so jagged grids round-trip
				// unchanged.
				int columnCount = listRows[i].AsArray.Count;
				
				map[i] = new int[columnCount];
				
				for(int j = 0; j < columnCount; j ++) {
					map[i][j] =	listRows[i][j].AsInt;
				}
				
			}
			
			return map;

		} catch(Exception e) {
			
			Debug.Log(e.Message);
			return null;
		}

	}

	public static DateTime expire_at {
		get {
			try {
				string dateTime = instance["expire_at"].Value.Trim();
				// The value is the decimal text of DateTime.ToBinary, which keeps both the ticks
				// and the DateTime kind; text that is not a number falls to the catch and gives
				// MinValue.
				long binary = Convert.ToInt64(dateTime);
				
				return DateTime.FromBinary(binary);
			} catch(Exception e) {
				return DateTime.MinValue;
			}
		}
		
		set {
			string dateTime = value.ToBinary().ToString();
			instance["expire_at"].Value = dateTime;
		}
	}

	public static string[] excluded_ids {
		get {
			
			try {
				SimpleJSON.JSONArray arr = instance["excluded_ids"].AsArray;
				
				// AsArray yields null when the node is not an array, which this treats as an empty
				// list.
				if (arr == null)
					return new string[0];
				
				string[] ids = new string[arr.Count];
				for (int i = 0; i < arr.Count; i++) {
					ids [i] = arr [i].Value.Trim();
				}
				
				return ids;
			} catch(Exception e) {
				
				Debug.Log(e.Message);
				return new string[0];
			}
		}
		
		set {
			// The setter replaces the whole list; a null value leaves it empty, and each id is
			// appended as a string.
			instance["excluded_ids"] = new SimpleJSON.JSONArray();

			if (value == null)
				return;

			for (int i = 0; i < value.Length; i++)
			{
				instance["excluded_ids"][-1] = value[i];
			}

		}
	}


}
