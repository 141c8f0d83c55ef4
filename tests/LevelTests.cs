/*
 * Checks that LevelFactory's classic and marathon tables have the expected sizes, that their
 * counters step one level at a time and stop at the last, and that the stub engine removes a
 * connect line about a fifth of a second after its Start frame. The tests share static state, so
 * parallel runs are turned off.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests {
	[Fact]
	public void ClassicLevelsMoveOnAndStopAtTheLast() {
		// Stepping first leaves the counter off 0, whatever earlier tests left, so the reset has
		// real work to do.
		LevelFactory.NextLevel();
		LevelFactory.ClassicReset();
		Assert.Equal(0, LevelFactory.currentLevelNo);
		Assert.Same(LevelFactory.levels[0], LevelFactory.currentLevel);
		Assert.Equal(11, LevelFactory.levels.Length);
		foreach (Level level in LevelFactory.levels) {
			Assert.Equal((11, 18, 600f), (level.row, level.col, level.time));
		}
		for (int i = 1; i < 11; i++) {
			Assert.False(LevelFactory.IsClassicLatestLevel());
			LevelFactory.NextLevel();
			Assert.Same(LevelFactory.levels[i], LevelFactory.currentLevel);
		}
		// A step past index 10 keeps the counter at 10, with no wrap and no throw.
		LevelFactory.NextLevel();
		Assert.Equal(10, LevelFactory.currentLevelNo);
		Assert.Same(LevelFactory.levels[10], LevelFactory.currentLevel);
		Assert.True(LevelFactory.IsClassicLatestLevel());
	}

	[Fact]
	public void MarathonLevelsGrowAndStopAtTheLast() {
		LevelFactory.NextMarathonLevel();
		LevelFactory.MarathonReset();
		Assert.Equal(0, LevelFactory.currentMarathonLevelNo);
		Assert.Same(LevelFactory.marathonLevels[0], LevelFactory.currrentMarathonLevel);
		Assert.Equal(33, LevelFactory.marathonLevels.Length);
		for (int i = 0; i < 33; i++) {
			Level level = LevelFactory.marathonLevels[i];
			// There are three tiers of 11 levels: indices 0 to 10 are 9x14 in 198 s, 11 to 21 are
			// 10x16 in 360 s, and 22 to 32 are 11x18 in 600 s.
			Assert.Equal(i < 11 ? (9, 14, 198f) : i < 22 ? (10, 16, 360f) : (11, 18, 600f), (level.row, level.col, level.time));
		}
		for (int i = 1; i < 33; i++) {
			Assert.False(LevelFactory.IsMarathonLatestLevel());
			LevelFactory.NextMarathonLevel();
			Assert.Same(LevelFactory.marathonLevels[i], LevelFactory.currrentMarathonLevel);
		}
		LevelFactory.NextMarathonLevel();
		Assert.Equal(32, LevelFactory.currentMarathonLevelNo);
		Assert.Same(LevelFactory.marathonLevels[32], LevelFactory.currrentMarathonLevel);
		Assert.True(LevelFactory.IsMarathonLatestLevel());
	}

	[Fact]
	public void ConnectLineIsDestroyedAfterAFifthOfASecond() {
		new GameObject("Line").AddComponent<LineController>();
		// Frame(0) runs Start, which sets the wait relative to the current time. The line still
		// exists after 0.19 s but is gone after 0.21 s.
		Engine.Frame(0);
		Engine.Frame(0.19f);
		Assert.NotNull(GameObject.Find("Line"));
		Engine.Frame(0.02f);
		Assert.Null(GameObject.Find("Line"));
	}
}
