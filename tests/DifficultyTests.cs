using System.Collections;
using Headless;
using UnityEngine;
using Xunit;

// ArcadeGame sits on a prefab (never awakes); its own LoadLevelData and GenerateLevel set the curves
// and build each level, with DataProvider live and a bare hud object taking the HUD messages.
public class DifficultyTests : EngineTest
{
	readonly ArcadeGame _game;

	public DifficultyTests()
	{
		new GameObject("Data").AddComponent(typeof(DataProvider));
		_game = (ArcadeGame)Host.Prefab("Game").AddComponent(typeof(ArcadeGame));
		_game.hud = new GameObject("Hud");
	}

	Level LevelFor(ArcadeGameStyle style, int level)
	{
		ArcadeGame.arcadeGameStyle = style;
		try
		{
			IEnumerator load = _game.LoadLevelData(0);
			while (load.MoveNext()) { }
		}
		finally { ArcadeGame.arcadeGameStyle = ArcadeGameStyle.AGILITY; }
		_game.GenerateLevel(level);
		return _game.currentLevel;
	}

	[Fact]
	public void ConfidenceThresholdRisesAndPushbackFallsThenClamp()
	{
		int[] levels = { 0, 25, 50, 80 };
		int[] thresholds = { 50, 237, 300, 300 };
		float[] pushback = { 0.35f, 0.2375f, 0.20f, 0.20f }; // a curve from high to low
		for (int i = 0; i < levels.Length; i++)
		{
			Level level = LevelFor(ArcadeGameStyle.CONFIDENCE, levels[i]);
			Assert.Equal(thresholds[i], level.threshold);
			Assert.Equal(pushback[i], level.pushBackChance, 4);
			Assert.Equal(0.10f, level.pushBackBonusChance, 4);
		}
	}

	[Fact]
	public void SpeedPushbackIsASawtoothClosingOnItsEnd()
	{
		float At(int level) => LevelFor(ArcadeGameStyle.SPEED, level).pushBackChance;
		Assert.Equal(0.24f, At(0), 4);
		Assert.True(At(4) < At(2), "falls within a tooth");
		Assert.True(At(6) > At(4), "rises again at the next tooth (every 5 levels)");
		Assert.InRange(At(2) - At(7), 0.001f, 0.01f); // the same tooth shape, slightly lower
		Assert.Equal(0.07f, At(50), 4);
		Assert.Equal(0.07f, At(70), 4);
		Assert.Equal(0f, LevelFor(ArcadeGameStyle.SPEED, 20).pushBackBonusChance);
		Assert.Equal(230, LevelFor(ArcadeGameStyle.SPEED, 60).threshold);
	}
}
