/*
 * Holds two fixed level tables, one for classic play and one for marathon play, each paired with a
 * static index and the Level at that index. Level is a plain record of grid rows, columns, a type
 * code and a time limit, which defaults to 600. The Next methods advance an index and clamp it at
 * the last entry, the Reset methods return it to zero, and the IsLatest checks report whether it
 * sits on the last entry. LocalStorage also writes these indexes and Levels directly when it loads
 * saved progress, so each index and its Level must always be set together.
 */
using UnityEngine;

[System.Serializable]
public class Level {
	private int _row;
	private int _col;
	private int _type;
	private float _time;

	public Level(int r, int c, int t = 0, float time = 600.0f) {
		_row = r;
		_col = c;
		_type = t;
		_time = time;
	}

	public int row {
		get {
			return _row;
		}

		set {
			_row = value;
		}
	}

	public int col {
		get {
			return _col;
		}

		set {
			_col = value;
		}
	}

	public int type {
		get {
			return _type;
		}

		set {
			_type = value;
		}
	}

	public float time {
		get {
			return _time;
		}

		set {
			_time = value;
		}
	}


}

[System.Serializable]
public class LevelFactory {
	/// <summary>
	/// Eleven classic levels, all 11 by 18 with the default time; the type codes follow a fixed
	/// order that is not ascending.
	/// </summary>
	public static Level[] levels = new Level[11] {
		new Level(11,18, 0),
		new Level(11,18, 1),
		new Level(11,18, 2),
		new Level(11,18, 4),
		new Level(11,18, 3),
		new Level(11,18, 6),
		new Level(11,18, 5),
		new Level(11,18, 8),
		new Level(11,18, 7),
		new Level(11,18, 9),
		new Level(11,18, 10),
	};


	/// <summary>
	/// Three blocks of eleven that grow the grid (9x14, 10x16, 11x18) and the time (198, 360, 600);
	/// each block repeats the classic type order.
	/// </summary>
	public static Level[] marathonLevels = new Level[33] {
		new Level(9, 14, 0, 198),
		new Level(9, 14, 1, 198),
		new Level(9, 14, 2, 198),
		new Level(9, 14, 4, 198),
		new Level(9, 14, 3, 198),
		new Level(9, 14, 6, 198),
		new Level(9, 14, 5, 198),
		new Level(9, 14, 8, 198),
		new Level(9, 14, 7, 198),
		new Level(9, 14, 9, 198),
		new Level(9, 14, 10, 198),

		new Level(10,16, 0, 360),
		new Level(10,16, 1, 360),
		new Level(10,16, 2, 360),
		new Level(10,16, 4, 360),
		new Level(10,16, 3, 360),
		new Level(10,16, 6, 360),
		new Level(10,16, 5, 360),
		new Level(10,16, 8, 360),
		new Level(10,16, 7, 360),
		new Level(10,16, 9, 360),
		new Level(10,16, 10, 360),

		new Level(11,18, 0, 600),
		new Level(11,18, 1, 600),
		new Level(11,18, 2, 600),
		new Level(11,18, 4, 600),
		new Level(11,18, 3, 600),
		new Level(11,18, 6, 600),
		new Level(11,18, 5, 600),
		new Level(11,18, 8, 600),
		new Level(11,18, 7, 600),
		new Level(11,18, 9, 600),
		new Level(11,18, 10, 600),
	};

	public static int currentLevelNo = 0;
	/// <summary>
	/// Static initializers run in textual order, so the tables must stay declared above these
	/// fields or indexing them here throws.
	/// </summary>
	public static Level currentLevel = levels[0];

	public static int currentMarathonLevelNo = 0;
	public static Level currrentMarathonLevel = marathonLevels[0];


	public static void MarathonReset() {
		currentMarathonLevelNo = 0;
		currrentMarathonLevel = marathonLevels[0];
	}

	public static void ClassicReset() {
		currentLevelNo = 0;
		currentLevel = levels[0];
	}

	public static void NextLevel() {
		currentLevelNo++;
		// Clamp example: with 11 levels, a call at index 10 increments to 11, which is pulled back
		// to 10, so currentLevel stays the last level.
		if(currentLevelNo > levels.Length - 1) {
			currentLevelNo = levels.Length - 1;
		}
		currentLevel = levels[currentLevelNo];
	}

	public static void NextMarathonLevel() {
		currentMarathonLevelNo++;
		// With 33 entries the index stops at 32; further calls keep returning the final 11x18
		// level.
		if(currentMarathonLevelNo > marathonLevels.Length - 1) {
			currentMarathonLevelNo = marathonLevels.Length - 1;
		}
		currrentMarathonLevel = marathonLevels[currentMarathonLevelNo];
	}

	public static bool IsClassicLatestLevel() {
		// Because NextLevel clamps, this stays true after any further NextLevel calls until
		// ClassicReset.
		return currentLevelNo == levels.Length - 1;
	}

	public static bool IsMarathonLatestLevel() {
		return currentMarathonLevelNo == marathonLevels.Length - 1;

	}
}
