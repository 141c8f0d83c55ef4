// The start: does the engine's part for the game's scripts. It loads the saved game, puts a connect line on the
// board and steps frames until it is gone, then moves the classic level on as a won level would, and saves it.
using UnityEngine;

public class Program {
	public static void Main() {
		LocalStorage.Init();
		Debug.Log("coins " + PiSettings.coins + ", sound " + PiSettings.sound + ", music " + PiSettings.music);
		Debug.Log("classic level " + LevelFactory.currentLevelNo + ": " + Describe(LevelFactory.currentLevel));
		Debug.Log("marathon level " + LevelFactory.currentMarathonLevelNo + ": " + Describe(LevelFactory.currrentMarathonLevel));

		// The Line object removes itself from a coroutine after about a fifth of a second, so this
		// loop always ends.
		new GameObject("Line").AddComponent<LineController>();
		// A zero step calls Start, which begins that coroutine, without moving the clock.
		Engine.Frame(0);
		float started = Engine.time;
		// Steps of 1/60 s make the loop end a little after the 0.2 s, after about 13 frames.
		while (GameObject.Find("Line") != null) {
			Engine.Frame(1 / 60f);
		}
		Debug.Log("connect line destroyed after " + (Engine.time - started).ToString("0.000") + " s");

		LevelFactory.NextLevel();
		// The level is stored before Save, so the next run starts one classic level further on.
		LocalStorage.SetLevel(LevelFactory.currentLevelNo, LocalStorage.CLASSIC);
		LocalStorage.Save();
	}

	static string Describe(Level level) {
		return level.row + "x" + level.col + " in " + level.time + " s";
	}
}
