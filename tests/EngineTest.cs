using System;
using System.Globalization;
using System.IO;
using Headless;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, the program's scenes registered, its own saved-settings
// file, a fixed random seed, the invariant culture and the log captured.
public abstract class EngineTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly string _prefs = Path.GetTempFileName();
	readonly CultureInfo _culture = CultureInfo.CurrentCulture;

	protected EngineTest()
	{
		Program.RegisterScenes();
		Restart();
		Host.PrefsPath = _prefs;
		Host.Out = log;
		UnityEngine.Random.seed = 1;
		Game.levelToLoad = 0;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	public void Dispose()
	{
		Host.Reset();
		Host.Out = null;
		File.Delete(_prefs);
		CultureInfo.CurrentCulture = _culture;
	}

	// As quitting the program: everything goes but the saved settings.
	protected static void Restart()
	{
		Host.Reset();
		Managers.Actions.Clear();
		Managers.Animator.Clear();
	}

	// Runs the game from its opening scene to the main menu.
	protected void StartToMenu()
	{
		UnityEngine.Application.LoadLevel("Opening");
		Host.Run(5);
	}

	protected void Tap(string name)
	{
		Assert.True(Host.Tap(name), name + " not found");
		Host.Run(2 / 60f);
	}

	// The HUD's objective panel: rows made from an objective prefab, each with checkbox copies.
	protected static GameObject ObjectivePanel()
	{
		GameObject box = Host.Prefab("Checkbox");
		box.AddComponent(typeof(PuzzleCheckbox));
		new GameObject("Check").transform.parent = box.transform;
		box.transform.Find("Check").gameObject.AddComponent(typeof(Quad));

		GameObject row = Host.Prefab("Objective");
		new GameObject("Text").transform.parent = row.transform;
		row.transform.Find("Text").gameObject.AddComponent(typeof(TextMesh));
		((PuzzleObjective)row.AddComponent(typeof(PuzzleObjective))).checkboxPrefab = box;

		GameObject panel = new GameObject("Objectives");
		PuzzleObjectives objectives = (PuzzleObjectives)panel.AddComponent(typeof(PuzzleObjectives));
		objectives.objectivePrefab = row;
		objectives.objectives = new GameObject("Rows");
		objectives.objectives.transform.parent = panel.transform;
		return objectives.objectives;
	}
}

// A campaign started from the menu at a level, its board emptied; gems are laid through the
// game's own actions.
public abstract class CampaignTest : EngineTest
{
	protected Game game;
	protected Board board;

	protected void StartAt(int level)
	{
		StartToMenu();
		MenuController.instance.StartCoroutine(MenuController.instance.SetCampaignMode(level));
		Host.Run(3);
		game = Game.instance;
		board = (Board)game.board.GetComponent(typeof(Board));
		board.ClearGems();
	}

	// Gems of one colour at u,v pairs.
	protected void Put(int color, params int[] uv) => Put(GemType.NORMAL, color, false, uv);

	protected void Put(GemType type, int color, bool pushback, params int[] uv)
	{
		for (int i = 0; i < uv.Length; i += 2) new ActionCreateGem(new Hex(uv[i], uv[i + 1]), type, color, false, pushback).Queue();
		Managers.Actions.Beat();
		Host.Run(0.5f);
	}

	// The whole move as the game runs it: blooms, scoring, drops.
	protected void Settle()
	{
		game.StartCoroutine(game.ProcessBoard());
		Host.Run(3);
	}

	// One pass of seed detection and its effects, without the move's scoring and drops.
	protected int Bloom()
	{
		board.Process();
		while (Managers.Actions.hasMore) Managers.Actions.Beat();
		Host.Run(1);
		int clears = board.thisMoveClears;
		board.thisMoveClears = 0;
		return clears;
	}

	protected bool Has(int u, int v) => board.GetGem(new Hex(u, v));
}
