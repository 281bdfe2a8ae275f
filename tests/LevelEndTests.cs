/*
 * Plays campaign levels to their end and checks what follows. These are the level-complete screen
 * with its bonus lines, the palette change and the tap into the next level; a game over that
 * stores the score in the high scores and in player prefs, and the restart; and the last level's
 * win screen, which hands back to the menu.
 */
using Headless;
using UnityEngine;
using Xunit;

public class LevelEndTests : CampaignTest
{
	[Fact]
	public void LevelEndShowsTheLevelsStatsAndATapStartsTheNext()
	{
		StartAt(2);
		Palette palette = Palettes.instance.currentPalette;
		// A cluster of two seeds, (0,0) and (0,1), then a single bloom that finishes the level.
		Put(3, 0, -1, 0, 0, 0, 1, 0, 2, -1, 0, -1, 1, -1, 2, 1, 0, 1, 1, 1, 2);
		Settle();
		Assert.Equal(10, game.currentLevel.clears);
		board.ClearGems();
		Put(3, 0, 0, 0, 1, 0, -1, -1, 0, -1, 1, 1, 0, 1, 1);
		// The seven-gem bloom brings the total to 17 clears, past the level's threshold, so the
		// level completes in this settle.
		Settle();
		Assert.True(game.isLevelComplete);
		string screen = Host.Screen();
		Assert.Contains("\"LEVEL 02 COMPLETE\"", screen);
		Assert.Contains("\"3 x 20 = 60\"", screen); // 17 clears of 14: the overclear
		Assert.Contains("\"2 x 50 = 100\"", screen); // largest cluster
		// Finishing a level switches to another palette object.
		Assert.NotSame(palette, Palettes.instance.currentPalette);
		Assert.Empty(board.gems); // the finishing move's drops wait for the next board

		Tap("CONTINUE");
		Host.Run(3);
		screen = Host.Screen();
		Assert.Contains("\"LVL03\"", screen);
		Assert.Contains("\"16 PUSHES\"", screen);
		Assert.DoesNotContain("COMPLETE", screen);
		Assert.Equal(0, game.currentLevel.clears);
		Assert.NotEmpty(board.gems); // the finishing move's drops
	}

	[Fact]
	public void GameOverPutsTheFinalScoreInTheHighScores()
	{
		StartAt(2);
		Put(3, 0, 0, 0, 1, 0, -1, -1, 0, -1, 1, 1, 0, 1, 1);
		Settle();
		// With one push left, the next tap spends it and ends the game.
		game.pushes = 1;
		Tap("hex (0,-3)");
		Host.Run(4);
		HighScore best = ScoreboardController.instance.scoreboards[GameMode.CAMPAIGN].highScores[0];
		Assert.Equal(2, best.level);
		Assert.True(best.score > 50);
		// The top entry is saved under index 0 of the campaign score keys.
		Assert.Equal(best.score, PlayerPrefs.GetInt("HighScore_Campaign_Score_0"));
		string screen = Host.Screen();
		Assert.Contains("\"GAME OVER\"", screen);
		// The score is shown with a thousands separator, for example 12,345.
		Assert.Contains("\"" + best.score.ToString("#,0") + "\"", screen);

		Tap("RESTART");
		Host.Run(3);
		// Restarting after a game over starts again at level 2, the level that was lost.
		Assert.Contains("\"LVL02\"", Host.Screen());
	}

	[Fact]
	public void TheLastLevelLeadsToTheWinAndBackToTheMenu()
	{
		StartAt(30);
		// Seven short of the threshold, so the single seven-gem bloom below finishes the last
		// level exactly.
		game.currentLevel.clears = game.currentLevel.threshold - 7;
		Put(3, 2, 0, 2, -1, 2, 1, 1, 0, 1, 1, 3, 0, 3, 1);
		Settle();
		string screen = Host.Screen();
		Assert.Contains("\"YOU WIN!\"", screen);
		Assert.Contains("\"CAMPAIGN\"", screen);
		// The game object has gone by the time the win screen shows; Unity's object-to-bool
		// conversion makes a destroyed object false.
		Assert.False(Game.instance);
		Host.Run(5);
		// After five more seconds the win text has gone and the menu's campaign button remains.
		Assert.DoesNotContain("YOU WIN", Host.Screen());
		Assert.Contains("\"CAMPAIGN\"", Host.Screen());
	}
}
