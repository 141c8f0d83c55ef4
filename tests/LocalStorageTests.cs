/*
 * Drives LocalStorage as a new run would: clear the instance, call Init, and read PiSettings and
 * LevelFactory back. The constructor deletes the saved data before every test. The tests cover
 * defaults on an empty save, the round trip of settings and account fields, per-mode progress and
 * boards, and premium expiry. One test starts the built game in separate processes that share the
 * same PlayerPrefs.json, so a save made by one run is seen by the next.
 */
using System;
using System.Diagnostics;
using Xunit;

public class LocalStorageTests {
	/// <summary>
	/// Dropping the instance makes Init load everything again from PlayerPrefs, which stands in for
	/// a restart of the game.
	/// </summary>
	static void Restart() {
		LocalStorage.instance = null;
		LocalStorage.Init();
	}

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from deleted data and a
	/// fresh Init.
	/// </summary>
	public LocalStorageTests() {
		LocalStorage.DeleteData();
		Restart();
	}

	[Fact]
	public void StartUpWithNothingSavedGivesTheDefaults() {
		Assert.True(PiSettings.sound && PiSettings.music && PiSettings.full_active);
		Assert.Equal(10, PiSettings.coins);
		Assert.Equal((10, 10), (PiSettings.classic_swap, PiSettings.marathon_swap));
		Assert.Same(LevelFactory.levels[0], LevelFactory.currentLevel);
		Assert.Same(LevelFactory.marathonLevels[0], LevelFactory.currrentMarathonLevel);
	}

	static string RunGame() {
		// The game runs from the test output folder, so it reads and writes the same
		// PlayerPrefs.json as these tests.
		Process game = Process.Start(new ProcessStartInfo("dotnet", "Game.dll") { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory });
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		return output;
	}

	[Fact]
	public void SaveIsLoadedByTheNextRunAndDeleteForgetsIt() {
		// A run loads level 0, steps to 1 and saves it, so the second run prints level 1. After
		// DeleteData the third run is back at 0.
		Assert.Contains("classic level 0:", RunGame());
		Assert.Contains("classic level 1:", RunGame());
		LocalStorage.DeleteData();
		Assert.Contains("classic level 0:", RunGame());
	}

	[Fact]
	public void SettingsAndAccountSurviveASave() {
		LocalStorage.sound = false;
		LocalStorage.music = false;
		LocalStorage.full_active = false;
		LocalStorage.logined = false;
		// The padded spaces must come back trimmed after the restart.
		LocalStorage.userId = " player7 ";
		LocalStorage.password = "secret ";
		LocalStorage.session = " s1";
		LocalStorage.type = 2;
		LocalStorage.coins = 99;
		LocalStorage.Save();
		Restart();
		Assert.False(PiSettings.sound || PiSettings.music || PiSettings.full_active || LocalStorage.logined);
		Assert.Equal(("player7", "secret", "s1"), (LocalStorage.userId, LocalStorage.password, LocalStorage.session));
		Assert.Equal((2, 99), (PiSettings.type, PiSettings.coins));
	}

	[Fact]
	public void EachModeKeepsItsOwnProgress() {
		// The same setters are called with CLASSIC and with MARATHON and different values, so a
		// mix-up between the two modes shows in the asserts.
		LocalStorage.SetLevel(3, LocalStorage.CLASSIC);
		LocalStorage.SetSwap(4, LocalStorage.CLASSIC);
		LocalStorage.SetScore(150, LocalStorage.CLASSIC);
		LocalStorage.SetHighScore(900, LocalStorage.CLASSIC);
		LocalStorage.SetRow(11, LocalStorage.CLASSIC);
		LocalStorage.SetCol(18, LocalStorage.CLASSIC);
		LocalStorage.SetTime(12.5f, LocalStorage.CLASSIC);
		LocalStorage.SetLevel(25, LocalStorage.MARATHON);
		LocalStorage.SetSwap(7, LocalStorage.MARATHON);
		LocalStorage.SetScore(60, LocalStorage.MARATHON);
		LocalStorage.SetHighScore(300, LocalStorage.MARATHON);
		LocalStorage.SetRow(9, LocalStorage.MARATHON);
		LocalStorage.SetCol(14, LocalStorage.MARATHON);
		LocalStorage.SetTime(80.25f, LocalStorage.MARATHON);
		LocalStorage.Save();
		Restart();
		Assert.Equal((3, 4, 150, 900), (LevelFactory.currentLevelNo, PiSettings.classic_swap, PiSettings.classic_score, PiSettings.classic_high_score));
		Assert.Equal((11, 18, 12.5f), (LocalStorage.GetRow(LocalStorage.CLASSIC), LocalStorage.GetCol(LocalStorage.CLASSIC), LocalStorage.GetTime(LocalStorage.CLASSIC)));
		Assert.Same(LevelFactory.levels[3], LevelFactory.currentLevel);
		Assert.Equal((25, 7, 60, 300), (LevelFactory.currentMarathonLevelNo, PiSettings.marathon_swap, PiSettings.marathon_score, PiSettings.marathon_high_score));
		Assert.Equal((9, 14, 80.25f), (LocalStorage.GetRow(LocalStorage.MARATHON), LocalStorage.GetCol(LocalStorage.MARATHON), LocalStorage.GetTime(LocalStorage.MARATHON)));
		Assert.Same(LevelFactory.marathonLevels[25], LevelFactory.currrentMarathonLevel);
	}

	[Fact]
	public void BoardIsKeptRowByRowAndANullOneEmptiesIt() {
		// The rows have different lengths and hold a zero, so the saved board must keep each row's
		// own length.
		int[][] grid = { new int[] { 1, 2, 3 }, new int[] { 4 }, new int[] { 0, 5 } };
		// With nothing saved there is no board and no request to rebuild it.
		Assert.False(LocalStorage.ShouldInitGrid(LocalStorage.CLASSIC));
		Assert.Null(LocalStorage.GetGrid(LocalStorage.CLASSIC));
		LocalStorage.SetGrid(grid, LocalStorage.CLASSIC);
		LocalStorage.Save();
		Restart();
		Assert.True(LocalStorage.ShouldInitGrid(LocalStorage.CLASSIC));
		Assert.Equal(grid, LocalStorage.GetGrid(LocalStorage.CLASSIC));
		// Saving the classic board leaves the marathon board unset.
		Assert.False(LocalStorage.ShouldInitGrid(LocalStorage.MARATHON));
		// Setting null clears the board without a Save, so the next reads give false and null.
		LocalStorage.SetGrid(null, LocalStorage.CLASSIC);
		Assert.False(LocalStorage.ShouldInitGrid(LocalStorage.CLASSIC));
		Assert.Null(LocalStorage.GetGrid(LocalStorage.CLASSIC));
	}

	[Fact]
	public void PremiumHoldsUntilItExpires() {
		LocalStorage.excluded_ids = new string[] { "old" };
		// Assigning null reads back as an empty array, not null.
		LocalStorage.excluded_ids = null;
		Assert.Empty(LocalStorage.excluded_ids);

		DateTime expireAt = DateTime.Now.AddDays(30);
		LocalStorage.expire_at = expireAt;
		LocalStorage.excluded_ids = new string[] { "ads", " pack2 " };
		LocalStorage.Save();
		Restart();
		Assert.Equal(expireAt, PiSettings.expire_at);
		Assert.Equal(new string[] { "ads", "pack2" }, PiSettings.excluded_ids);

		// A date one minute in the past counts as expired on load: expire_at becomes
		// DateTime.MinValue and the excluded ids are emptied, both in PiSettings and in
		// LocalStorage.
		LocalStorage.expire_at = DateTime.Now.AddMinutes(-1);
		LocalStorage.Save();
		Restart();
		Assert.Equal(DateTime.MinValue, PiSettings.expire_at);
		Assert.Empty(PiSettings.excluded_ids);
		Assert.Empty(LocalStorage.excluded_ids);
	}
}
