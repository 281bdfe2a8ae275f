/*
 * Checks the string table: lookup with a missing key handed back unchanged, that every puzzle set,
 * puzzle and colour goal has an entry, objective texts that fill in a number and pick the singular
 * or plural, and a localized text run through a year filter.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LocalizationTests : EngineTest
{
	[Fact]
	public void DoLooksUpKeysAndReturnsMissingKeysAsIs()
	{
		Assert.Equal("no_such_key", Localization.Do("no_such_key"));
		Assert.Equal("MADE BY THE DEVELOPERS\nMUSIC GENERATED AS YOU PLAY", Localization.Do("credits_text"));
		// level_number is a format string whose placeholder takes the number.
		Assert.Equal("LEVEL 7", string.Format(Localization.Do("level_number"), 7));
	}

	[Fact]
	public void EveryPuzzleSetPuzzleAndColorGoalHasAString()
	{
		DataProvider data = (DataProvider)new GameObject("Data").AddComponent(typeof(DataProvider));
		// Starts with each set's puzzle names followed by the set's own name.
		var keys = data.puzzles.SelectMany(s => s.puzzles.Append(s.name)).ToList();
		for (int set = 0; set < data.puzzles.Length; set++)
		{
			data.LoadPuzzleSet(set);
			// Each colour goal adds a key made of clear_ and the lower-cased colour name, for
			// example clear_red for Red.
			keys.AddRange(data.GetPuzzleSet(set).puzzles.SelectMany(p => p.goal_colorClears.Values)
				.Select(name => "clear_" + name.ToLower()));
		}
		// Pins the total at 27 keys, so adding a puzzle, a set or a colour goal changes this
		// count.
		Assert.Equal(20 + 2 + 5, keys.Count);
		// Because a missing key comes back as itself, a result different from the key proves the
		// table has an entry for it.
		Assert.All(keys, key => Assert.NotEqual(key, Localization.Do(key)));
	}

	[Fact]
	public void ObjectiveTextsFillTheNumberAndPickThePlural()
	{
		GameObject rows = ObjectivePanel();
		PuzzleObjectives panel = (PuzzleObjectives)rows.transform.parent.GetComponent(typeof(PuzzleObjectives));
		// A count of 1 gives the singular, BLOOM.
		panel.AddObjective(new ObjectiveData(PuzzleObjectiveType.BLOOMS, 1));
		panel.AddObjective(new ObjectiveData(PuzzleObjectiveType.CASCADE, 2));
		panel.AddObjective(new ObjectiveData(PuzzleObjectiveType.CLUSTER, 4));
		// The number is not shown in the board-clear text.
		panel.AddObjective(new ObjectiveData(PuzzleObjectiveType.BOARD_CLEAR, 0));
		panel.AddObjective(new ObjectiveData(PuzzleObjectiveType.COLOR_CLEAR, 3, "Red"));
		// Reads each row's title in child order, which is the order the objectives were added.
		string[] texts = Enumerable.Range(0, rows.transform.childCount)
			.Select(i => ((PuzzleObjective)rows.transform.GetChild(i).GetComponent(typeof(PuzzleObjective))).title.text).ToArray();
		Assert.Equal(new[] { "CREATE 1 BLOOM", "MAKE 2 CHAIN REACTIONS", "CREATE A CLUSTER OF 4", "CLEAR THE BOARD", "CLEAR RED" }, texts);
	}

	[Fact]
	public void LocalizedTextFormatsItsFilters()
	{
		GameObject go = new GameObject("Copyright");
		TextMesh mesh = (TextMesh)go.AddComponent(typeof(TextMesh));
		go.AddComponent(typeof(CurrentYearTextFilter));
		((LocalizedText)go.AddComponent(typeof(LocalizedText))).key = "copyright";
		// Runs the host for 2/60 of a second so the added components get their updates before the
		// text is read.
		Headless.Host.Run(2 / 60f);
		// The expected year comes from the clock, so the check holds in any year.
		Assert.Equal("© " + DateTime.Now.Year + " the developers", mesh.text);
	}
}
