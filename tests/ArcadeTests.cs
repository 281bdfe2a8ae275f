/*
 * Headless end-to-end tests of the timed arcade styles. They drive the menus by tapping named
 * objects and advance time with Host.Run, then read state both from Game fields and from the
 * printed screen dump. The first test follows one CONFIDENCE game from the locked-arcade message
 * through time bonuses, a level change, queue refills, low-time flashing, game over and the
 * high-score list. The second checks that an expired clock ends the game only once the move and a
 * running routine are done.
 */
using System.Collections;
using System.Linq;
using Headless;
using UnityEngine;
using Xunit;

public class ArcadeTests : EngineTest
{
	/// <summary>
	/// Taps ARCADE and then the style's button, running 1 s and then 1.5 s of frames after each
	/// tap, and returns the game that started.
	/// </summary>
	Game StartStyle(string style)
	{
		Tap("ARCADE");
		Host.Run(1);
		Tap(style);
		Host.Run(1.5f);
		return Game.instance;
	}

	// Clears the board and blooms a flower of seven gems of colour 3, `pushbacks` of them pushback
	// gems, as a move.
	static void Bloom(Game game, int pushbacks)
	{
		((Board)game.board.GetComponent(typeof(Board))).ClearGems();
		Hex centre = new Hex(0, 0);
		new ActionCreateGem(centre, GemType.NORMAL, 3, false, false).Queue();
		// The post-decrement marks the first `pushbacks` neighbours as pushback gems. With 1, only
		// the first of the six gets true.
		foreach (Hex hex in HexMap.GetNeighbours(centre))
			new ActionCreateGem(hex, GemType.NORMAL, 3, false, pushbacks-- > 0).Queue();
		// Nothing clears until ProcessBoard runs, so the gems queued above are resolved here, and
		// 0.5 s of frames lets the clear finish.
		game.StartCoroutine(game.ProcessBoard());
		Host.Run(0.5f);
	}

	static string Text(string name) => ((TextMesh)GameObject.Find(name).GetComponent(typeof(TextMesh))).text;

	static bool Shown(string name) => GameObject.Find(name).renderer.enabled;

	static float FlashAlpha() => ((Quad)GameObject.Find("TimerFlash").GetComponent(typeof(Quad))).color.a;

	[Fact]
	public void AStylePlaysAgainstTheClockAndItsTimedScoreEntersItsList()
	{
		StartToMenu();
		Tap("ARCADE");
		Assert.Contains("\"FINISH CAMPAIGN LEVEL 1 TO UNLOCK ARCADE\"", Host.Screen());
		ScoreboardController.instance.SetModesUnlocked(true); // as campaign level 2 does
		Tap("SCORES");

		Game game = StartStyle("CONFIDENCE");
		Assert.Contains("\"TIMER ACTIVATED\"", Host.Screen());
		Assert.Equal("00:20.0", Text("Clock"));
		Assert.Equal(0f, FlashAlpha());
		Host.Run(3);
		Assert.InRange(game.timeRemaining, 17f, 19.5f);
		Assert.Matches(@"^00:1[789]\.\d$", Text("Clock"));
		Assert.Equal(0f, FlashAlpha());

		// A cleared pushback gem buys timePerPushback (2) seconds.
		float before = game.timeRemaining;
		Bloom(game, 1);
		Assert.Equal(7, game.currentLevel.clears);
		Assert.Equal("+2", Text("TimeBonus"));
		Assert.True(Shown("TimeBonus"));
		Assert.False(Shown("LevelCompleteText"));
		// The 0.5 s that Bloom runs may also count down on the clock, so the measured gain can
		// fall short of the full 2 s.
		Assert.InRange(game.timeRemaining - before, 1.3f, 2f);

		// Reaching the threshold adds 5 s and starts level 2 with the curve's next threshold.
		game.currentLevel.threshold = 10;
		before = game.timeRemaining;
		Bloom(game, 0);
		Assert.Equal(1, game.currentLevelId);
		Assert.Equal("+5", Text("TimeBonus"));
		Assert.True(Shown("LevelCompleteText"));
		Assert.InRange(game.timeRemaining - before, 4.3f, 5f);
		Assert.Equal(59, game.currentLevel.threshold); // 50 + 250 * easeOutQuad(1/50)
		Host.Run(2);
		Assert.Contains("\"LVL02\"", Host.Screen());
		Assert.Contains("\"OF 59\"", Host.Screen());

		// The pushes come from the regenerated queue, which stays full.
		Assert.Equal(4, game.pushes);
		int gems = ((Board)game.board.GetComponent(typeof(Board))).gems.Length;
		Tap("hex (0,-6)");
		Host.Run(1);
		Assert.Equal(4, game.pushes);
		Assert.True(((Board)game.board.GetComponent(typeof(Board))).gems.Length > gems);

		// A full minute left is no low time; under 10 s the clock flashes.
		game.AddTime(60);
		Host.Run(0.1f);
		Assert.Equal(0f, FlashAlpha());
		while (game.timeRemaining > 8) Host.Step();
		// Steps frame by frame to just under 8 s, then samples the flash alpha over 20 frames. It
		// must reach above 0.3 and also vary by more than 0.1 to count as flashing.
		float[] alphas = Enumerable.Range(0, 20).Select(i => { Host.Step(); return FlashAlpha(); }).ToArray();
		Assert.True(alphas.Max() > 0.3f && alphas.Min() < alphas.Max() - 0.1f, "flashes");

		// Ten more seconds use up the under 8 s that were left, so the game must be over.
		Host.Run(10);
		Assert.True(game.isGameOver);
		string screen = Host.Screen();
		Assert.Contains("\"TIME IS UP\"", screen);
		int seconds = (int)game.totalTime;
		Assert.Contains("\"" + seconds + " x 10 = " + seconds * 10 + "\"", screen);

		HighScore best = ScoreboardController.instance.scoreboards[GameMode.ARCADE_CONFIDENCE].highScores[0];
		Assert.Equal(game.totalTime, ((ArcadeHighScore)best).time, 3);
		Assert.Equal(2, best.level);
		Tap("MAIN MENU");
		Tap("SCORES");
		screen = Host.Screen();
		Assert.Contains("\"ARCADE CONFIDENCE\"", screen);
		Assert.Contains("\"" + string.Format("{0:##,#}", best.score) + "\"", screen);
		// AddTime(60) pushed the total play time past a minute, so the list shows it as 1: plus
		// the remaining seconds. For example, 74.3 s shows as 1:14.3.
		Assert.Contains(string.Format("\"1:{0:00.0}\"", game.totalTime - 60), screen);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	/// <summary>
	/// A routine that only waits, used below as a 2 s animation still running after the move.
	/// </summary>
	static IEnumerator Wait(float seconds)
	{
		yield return new WaitForSeconds(seconds);
	}

	[Fact]
	public void TheClockEndsTheGameOnlyBetweenMovesAndAnimations()
	{
		PlayerPrefs.SetInt("GameModesUnlocked", 1);
		StartToMenu();
		Game game = StartStyle("SPEED");
		Host.Run(3);

		// During a move the clock holds at the limit.
		game.MoveBegin();
		Host.Run(25);
		Assert.False(game.isGameOver);
		Assert.Equal(0f, game.timeRemaining);
		Assert.Equal("00:00.0", Text("Clock"));

		// The move is over but an animation still runs.
		Managers.Animator.RunRoutine(game, Wait(2), false);
		Assert.True(game.MoveComplete());
		Host.Run(1.5f);
		Assert.False(game.isGameOver);

		// By 2.5 s the 2 s routine has ended, so the expired clock now ends the game.
		Host.Run(1);
		Assert.True(game.isGameOver);
		Host.Run(1);
		Assert.Contains("\"TIME IS UP\"", Host.Screen());
	}
}
