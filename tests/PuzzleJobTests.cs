using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Headless;
using UnityEngine;
using Xunit;

public class PuzzleJobTests : EngineTest
{
	// The solution of a shipped puzzle, from the comment in its level element:
	// "push from (3,2) toward (2,1), push from ...".
	static (Hex from, Hex to)[] Solution(int set, int slot)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("Data/PuzzleSet" + set)).text);
		string comment = doc.SelectNodes("//level")[slot].SelectSingleNode("comment()").Value;
		return Regex.Matches(comment, @"from \((-?\d+),(-?\d+)\) toward \((-?\d+),(-?\d+)\)").Select(m => (
			new Hex(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)),
			new Hex(int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value)))).ToArray();
	}

	// Taps the perimeter hex on its side facing the target hex, as a player aims a push, and lets
	// the move settle.
	static void Push((Hex from, Hex to) push, float settle = 4)
	{
		Camera view = ((MainCamera)Object.FindObjectOfType(typeof(MainCamera))).camera;
		Vector3 screen = view.WorldToScreenPoint(Vector3.Lerp(HexMap.HexToPoint(push.from), HexMap.HexToPoint(push.to), 0.3f));
		Host.Tap(screen.x, screen.y);
		Host.Run(settle);
	}

	// The gems, objectives, pushes and push queue shown, without their places.
	static string[] Board(string screen) => screen.Split('\n').Where(l => l.StartsWith("gem ") || l.Contains("BLOOM") || l.Contains("PUSHES") || l.StartsWith("PushQueueGem"))
		.Select(l => l.Split(" at ")[0]).ToArray();

	[Fact]
	public void PlayerSolvesThePuzzlesInOrderAndProgressIsKept()
	{
		PlayerPrefs.SetInt("GameModesUnlocked", 1);
		StartToMenu();
		Tap("PUZZLE");
		Assert.True(GameObject.Find("PuzzleSetButton_0").collider);
		Assert.False(GameObject.Find("PuzzleSetButton_1").collider); // set 2 locked: faded, no collider
		Assert.Equal(0.2f, GameObject.Find("PuzzleSetButton_1").renderer.material.color.a, 2);
		Tap("Puzzle1");
		Host.Run(4);
		string screen = Host.Screen();
		Assert.Contains("\"CREATE 1 BLOOM\"", screen);
		Assert.Contains("gem 4 (-1,0)", screen);
		Assert.DoesNotContain("PUZZLE COMPLETE!", screen);

		Push(Solution(0, 0)[0]);
		screen = Host.Screen();
		Assert.Contains("\"PUZZLE COMPLETE!\"", screen);
		Assert.Contains("\"NEXT\"", screen);
		Assert.True(((PuzzleCheckbox)Object.FindObjectOfType(typeof(PuzzleCheckbox))).isChecked);
		Assert.Equal("7", GameObject.Find("ClearsCurrent").GetComponent<TextMesh>().text);
		Assert.True(PuzzleController.instance.IsPuzzleCompleted(0, 0));

		Tap("NEXT");
		Host.Run(3);
		screen = Host.Screen();
		Assert.Contains("\"LVL02\"", screen);
		Assert.Contains("gem 3 (0,-1)", screen);
		Assert.DoesNotContain("PUZZLE COMPLETE!", screen);

		// A push beside the solution uses the last push: the reset button pulses, and reset
		// restores the gems, the push and the objective.
		Transform reset = GameObject.Find("RESET").transform;
		Push((new Hex(0, 3), new Hex(0, 2)));
		Assert.Contains("gem 4 (0,2)", Host.Screen());
		Assert.NotEqual(Vector3.one, reset.localScale);
		Tap("RESET");
		Host.Run(3);
		Assert.Equal(Vector3.one, reset.localScale);
		Assert.Equal(Board(screen), Board(Host.Screen()));
		// A reset while the push queue still slides brings its gem back too.
		Push((new Hex(0, 3), new Hex(0, 2)), 0.05f);
		Tap("RESET");
		Host.Run(3);
		Assert.Equal(Board(screen), Board(Host.Screen()));

		Push((new Hex(0, 3), new Hex(0, 2)));
		Tap("PAUSE"); // the list there shows puzzle 1 starred now; RESTART restores the puzzle too
		Assert.Equal(new[] { 0.6f, 0.3f }, Stars("PuzzleSelectList").Take(2));
		Tap("RESTART");
		Host.Run(3);
		Assert.Equal(Board(screen), Board(Host.Screen()));

		// Every shipped puzzle is solved by its solution; the last of a set opens the next set.
		PuzzleSetData[] sets = DataProvider.instance.puzzles;
		for (int n = 1; n < sets.Length * 10; n++)
		{
			Assert.Equal(n, Game.instance.currentLevelId);
			foreach (var push in Solution(n / 10, n % 10)) Push(push);
			Assert.True(Game.instance.isLevelComplete, "puzzle " + (n + 1) + " not solved");
			if (n + 1 == sets.Length * 10) break;
			Tap("NEXT");
			Host.Run(3);
		}
		Tap("PAUSE");
		Tap("MAIN MENU");
		Host.Run(3);
		Tap("PUZZLE");
		Assert.True(GameObject.Find("PuzzleSetButton_1").collider);

		// Quit and start again on the same saved settings; the first pause in set 2 lists set 2.
		Restart();
		StartToMenu();
		Tap("PUZZLE");
		Assert.Equal(new[] { 0.6f }, Stars("PuzzlePanelList").Distinct());
		Tap("SCORES");
		Assert.Contains("\"100%\"", Host.Screen());
		Tap("PUZZLE");
		Tap("PuzzleSetButton_1");
		Tap("Puzzle12");
		Host.Run(4);
		Tap("PAUSE");
		Assert.True(GameObject.Find("PuzzleSelectList/Puzzle11"));
		Assert.False(GameObject.Find("PuzzleSelectList/Puzzle1"));
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// The star colours (red part) of the rows in a puzzle list.
	static float[] Stars(string list) => GameObject.Find(list).GetComponentsInChildren(typeof(PuzzleModeButton))
		.Select(b => ((PuzzleModeButton)b).star.GetComponent<Quad>().color.r).ToArray();
}
