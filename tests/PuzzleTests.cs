/*
 * Covers puzzle mode: a level's XML is read into a Puzzle, a PuzzleGame decides from its goals
 * whether it is finished, objective rows tick their checkboxes, and puzzle sets unlock with their
 * progress kept. The finish and unlock tests load level data through a DataProvider component on a
 * new GameObject. The last test calls Restart and builds its controllers again to check that
 * completions and progress survive.
 */
using System.Collections;
using System.Linq;
using System.Xml;
using Headless;
using UnityEngine;
using Xunit;

public class PuzzleTests : EngineTest
{
	// A PuzzleGame whose level id a test can set, as StartLevel would.
	class SlotPuzzleGame : PuzzleGame
	{
		public int levelId { set { _currentLevelId = value; } }
	}

	[Fact]
	public void PuzzleReadsLayoutGemsPushesAndGoals()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(@"<level boardRadius='2' threshold='9' returnRatio='2'>
			<holes><hex u='0' v='0'/></holes>
			<powerups><entry key='Explode' weight='1'/></powerups>
			<gems><gem u='1' v='-1' color='4'/><gem u='-1' v='0' type='BLOOM' color='5' bonus='true'/></gems>
			<pushes><push color='6'/><push type='EXPLODE' color='3' bonus='true'/></pushes>
			<goals seeds='2' cascades='1' combo='3' boardClear='true'><colorClear color='4' name='Blue'/></goals>
		</level>");
		// The XML's threshold, returnRatio and powerups are replaced, as the asserts below show.
		Puzzle p = new Puzzle(doc.DocumentElement);

		Assert.Equal(18, p.cells.Length); // 19 hexes of radius 2, less the hole
		Assert.DoesNotContain(new Hex(0, 0), p.cells);
		// Puzzles end by their goals only.
		Assert.Equal(100000, p.threshold);
		Assert.Equal(0, p.returnRatio);
		Assert.False(p.hasPowerups);

		Assert.Equal(2, p.gems.Length);
		Assert.Equal(new Hex(1, -1), p.gems[0].hex);
		// A gem with no type attribute reads as NORMAL, and one with no bonus attribute reads as
		// not bonus.
		Assert.Equal((GemType.NORMAL, 4, false), (p.gems[0].type, p.gems[0].color_id, p.gems[0].isBonus));
		Assert.Equal((GemType.BLOOM, 5, true), (p.gems[1].type, p.gems[1].color_id, p.gems[1].isBonus));
		Assert.Equal((GemType.NORMAL, 6, false), (p.pushes[0].type, p.pushes[0].color, p.pushes[0].isBonus));
		Assert.Equal((GemType.EXPLODE, 3, true), (p.pushes[1].type, p.pushes[1].color, p.pushes[1].isBonus));
		// Colours are gathered from both gems (4, 5) and pushes (6, 3). They are sorted so the
		// check ignores their order.
		Assert.Equal(new[] { 3, 4, 5, 6 }, p.availableColorIds.OrderBy(c => c));

		Assert.Equal((2, 1, 3, true), (p.goal_seeds, p.goal_cascades, p.goal_combo, p.goal_boardClear));
		// Colour-clear goals are keyed by colour id and hold their display name.
		Assert.Equal("Blue", p.goal_colorClears[4]);
		// The remaining counts start at the goal values.
		Assert.Equal((2, 1), (p.remaining_seeds, p.remaining_cascades));
	}

	[Fact]
	public void PuzzleFinishesWhenEveryGoalIsMet()
	{
		new GameObject("Data").AddComponent(typeof(DataProvider));
		SlotPuzzleGame game = (SlotPuzzleGame)Host.Prefab("Game").AddComponent(typeof(SlotPuzzleGame));
		// Runs the coroutine to completion synchronously, with no frames passing.
		IEnumerator load = game.LoadLevelData(0);
		while (load.MoveNext()) { }
		// Selecting a slot must leave the game unfinished, so each check below starts from a fresh
		// puzzle.
		Puzzle At(int slot) { game.levelId = slot; Assert.False(game.finished, "slot " + slot); return game.currentPuzzle; }

		Puzzle seeds = At(0); // seeds 1
		// Scoring 3 against a goal of 1 leaves 0 remaining.
		seeds.ScoreSeeds(3);
		Assert.Equal(0, seeds.remaining_seeds);
		Assert.True(game.finished);

		At(2).boardClear = true; // boardClear
		Assert.True(game.finished);

		Puzzle red = At(3); // colorClear 3 "Red"
		// Clearing colour 4 does not meet the colour 3 goal.
		red.ScoreColorsCleared(4);
		Assert.False(game.finished);
		red.ScoreColorsCleared(3);
		Assert.True(game.finished);

		Puzzle combo = At(4); // combo 2
		combo.ScoreCombo(1);
		Assert.False(game.finished);
		combo.ScoreCombo(2);
		Assert.True(game.finished);

		At(6).ScoreCascades(1); // cascades 1
		Assert.True(game.finished);

		Puzzle both = At(8); // seeds 1 and colorClear 4 "Blue"
		both.ScoreSeeds(1);
		Assert.False(game.finished);
		both.ScoreColorsCleared(4);
		Assert.True(game.finished);
		// Reset restores the goals' remaining counts, so the game is unfinished again.
		both.Reset();
		Assert.False(game.finished);

		combo.goal_combo = 1; // a cluster of one is always made
		combo.Reset();
		// Selecting slot 4 again re-evaluates the puzzle, and a combo goal of 1 now counts as met
		// with nothing scored.
		game.levelId = 4;
		Assert.True(game.finished);
	}

	[Fact]
	public void ObjectivesTickTheirBoxes()
	{
		GameObject rows = ObjectivePanel();
		PuzzleObjectives panel = (PuzzleObjectives)rows.transform.parent.GetComponent(typeof(PuzzleObjectives));
		panel.AddObjective(new ObjectiveData(PuzzleObjectiveType.BLOOMS, 3));
		panel.AddObjective(new ObjectiveData(PuzzleObjectiveType.COLOR_CLEAR, 3, "Red"));
		// Boxes are sorted by x, so index 0 is the leftmost box.
		PuzzleCheckbox[] Boxes(int row) => rows.transform.GetChild(row).GetComponentsInChildren(typeof(PuzzleCheckbox)).Cast<PuzzleCheckbox>()
			.OrderBy(b => b.transform.localPosition.x).ToArray();
		// A BLOOMS objective of 3 gets three boxes, while a colour clear gets one.
		Assert.Equal(3, Boxes(0).Length);
		Assert.Single(Boxes(1));

		// BLOOMS 2 ticks two boxes. COLOR_CLEAR 4 does not match this row's colour 3, so it ticks
		// nothing.
		rows.BroadcastMessage("ClearObjective", new ObjectiveData(PuzzleObjectiveType.BLOOMS, 2));
		rows.BroadcastMessage("ClearObjective", new ObjectiveData(PuzzleObjectiveType.COLOR_CLEAR, 4));
		// The half second lets the check mark finish fading in to full alpha.
		Host.Run(0.5f);
		Assert.Equal(new[] { true, true, false }, Boxes(0).Select(b => b.isChecked));
		Assert.Equal(1f, ((Quad)Boxes(0)[0].transform.Find("Check").GetComponent(typeof(Quad))).color.a, 2);
		Assert.False(Boxes(1)[0].isChecked);

		rows.BroadcastMessage("ClearObjective", new ObjectiveData(PuzzleObjectiveType.COLOR_CLEAR, 3));
		Assert.True(Boxes(1)[0].isChecked);
	}

	[Fact]
	public void PuzzleSetsUnlockInOrderAndProgressIsKept()
	{
		// Builds a new DataProvider, scoreboard and controller each time it is called, so after
		// Restart the state can only come from what was saved.
		PuzzleController Controllers()
		{
			new GameObject("Data").AddComponent(typeof(DataProvider));
			// A Singleton component sets this in the game.
			ScoreboardController.instance = (ScoreboardController)new GameObject("Scores").AddComponent(typeof(ScoreboardController));
			return (PuzzleController)new GameObject("Puzzles").AddComponent(typeof(PuzzleController));
		}
		PuzzleController pc = Controllers();
		Assert.True(pc.IsPuzzleSetUnLocked(0));
		Assert.False(pc.IsPuzzleSetUnLocked(1));
		Assert.False(pc.IsPuzzleSetUnLocked(2)); // no such set

		// Nine of set 0 plus one of set 1 still leaves set 1 locked, because slot 0 of set 0 is
		// not done yet.
		for (int slot = 9; slot >= 1; slot--) pc.SetPuzzleCompleted(0, slot);
		pc.SetPuzzleCompleted(1, 0);
		Assert.False(pc.IsPuzzleSetUnLocked(1));
		Assert.Equal(0.5f, pc.GetPuzzleProgress(), 4); // 10 of 20
		// A second completion of the same slot is not counted again, giving 11 of 20, or 0.55,
		// which also reaches the scoreboard.
		pc.SetPuzzleCompleted(0, 0);
		pc.SetPuzzleCompleted(0, 0);
		Assert.True(pc.IsPuzzleSetUnLocked(1));
		Assert.Equal(0.55f, ScoreboardController.instance.puzzleProgress, 4);

		Restart();
		pc = Controllers();
		Assert.True(pc.IsPuzzleCompleted(0, 0));
		Assert.False(pc.IsPuzzleCompleted(1, 1));
		Assert.True(pc.IsPuzzleSetUnLocked(1));
		Assert.Equal(0.55f, pc.GetPuzzleProgress(), 4);
	}
}
