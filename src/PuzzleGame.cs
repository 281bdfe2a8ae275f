/*
 * Runs puzzle mode on top of the shared Game flow. A level id splits into a puzzle set (id / 10)
 * and a slot within it (id % 10); LoadLevelData fetches the set, and currentPuzzle reads the slot.
 * StartLevel and RestartLevel reset the HUD and board, then rebuild objectives, initial gems and
 * the push queue from the puzzle data. UpdateStats copies board results into the puzzle, ticks
 * objectives on the HUD, and calls PuzzleComplete once finished holds, which decides whether a
 * next puzzle is offered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;
using Hashtable = System.Collections.Hashtable;

[Serializable]
public class PuzzleGame : Game {

    PuzzleSet _puzzleSet;

    public PuzzleGame() {
    }

    public override void Reset() {
        _palettes.SendMessage("SetPaletteType", PaletteType.PUZZLE);
        _dropMultiplier = 0;
	}

    public override IEnumerator LoadLevelData(int levelNumber)	 {
		// Ten puzzles per set, so level 23 loads set 2; the loop then waits one frame at a time
		// until the provider reports the set loaded.
		int pSet = levelNumber/10;
		DataProvider data = DataProvider.instance;
        data.LoadPuzzleSet (pSet);
        while ( data.isLoading("PuzzleSet" + pSet) )
            yield return null;
		_puzzleSet = data.GetPuzzleSet(pSet);
    }

    public override void SetMode() {
        _mode = GameMode.PUZZLE;
        Game.lastGameMode = GameMode.PUZZLE;
        Game.gameSpeed = 1;
        _scriptLevelOne = false;
    }

    public override void GeneratePushes() {
        _pushQueue.Clear();
		int i = currentPuzzle.pushes.Length;
        UnityScript.Lang.Array newPushes = new UnityScript.Lang.Array();
        // Walking backwards while unshifting leaves the queue in the puzzle's own order, while the
        // color list is built in the reverse order.
        while (--i >= 0) {
            QueueData data = currentPuzzle.pushes[i];
            _pushQueue.UnshiftGem(data);
            newPushes.Push( Palettes.instance.currentPalette.colors[data.color] );
        }
        
        hud.SendMessage("SetPuzzleColors", newPushes.ToBuiltin(typeof(Color)));
    }

    public override void PopulateGoals() {
        
        // A zero or false goal means no objective of that kind is shown.
        if (currentPuzzle.goal_seeds != 0)
            hud.SendMessage("AddObjective", new ObjectiveData(PuzzleObjectiveType.BLOOMS, currentPuzzle.goal_seeds));
        
        if (currentPuzzle.goal_cascades != 0)
            hud.SendMessage("AddObjective", new ObjectiveData(PuzzleObjectiveType.CASCADE, currentPuzzle.goal_cascades));
        
        if (currentPuzzle.goal_combo != 0)
            hud.SendMessage("AddObjective", new ObjectiveData(PuzzleObjectiveType.CLUSTER, currentPuzzle.goal_combo ));
        
        if (currentPuzzle.goal_boardClear)
            hud.SendMessage("AddObjective", new ObjectiveData(PuzzleObjectiveType.BOARD_CLEAR, 0 ));
        
        if (currentPuzzle.goal_colorClears.Count > 0) {
            foreach (KeyValuePair<int, string> pair in currentPuzzle.goal_colorClears)
                hud.SendMessage("AddObjective", new ObjectiveData(PuzzleObjectiveType.COLOR_CLEAR, pair.Key, pair.Value));
        }
        
        hud.SendMessage("SetupWidths");
    }

    public override void PopulateInitialGems() {

        foreach (GemLevelData data in currentPuzzle.gems) {
            new ActionCreateGem(data.hex, data.type, data.color_id, data.isBonus, data.isPushback)
                .Animate(GemAnimationType.DROP)
                .Queue();
        }

		StartCoroutine(ProcessBoard());
    }

    public override void UpdateAudio() {}

    public override void SetColors() {
		// The palette follows the puzzle set, as level 23 uses set 2.
		SetColors( _currentLevelId / 10);
	}

    public override IEnumerator GameOver() {
        yield break;
    }

    public override Puzzle currentPuzzle {
        get {
            // Level 23 gives slot 3 of the set loaded for it.
            int slot = _currentLevelId % 10;
			return _puzzleSet.puzzles[slot];
        }
    }

    public override Level currentLevel { get { return currentPuzzle; } }

    public override void GivePushes(int pushes) {}

	public override void ScriptLevelOne(int clears) {}

    public override void UpdateStats() {
        Puzzle data = currentPuzzle;

        // Results are scored into the puzzle first so the remaining counts used below are current.
        data.ScoreCombo(_board.state.largestCluster);
        data.ScoreSeeds(_board.state.bloomCount);
        data.ScoreCascades(_board.state.cascadeCount);
        data.boardClear = _board.state.boardCleared;

        foreach (int color in _board.state.colorsCleared) {
            data.ScoreColorsCleared(color);
        }

        if (data.goal_seeds != 0)
            hud.SendMessage("ClearObjective", new ObjectiveData(PuzzleObjectiveType.BLOOMS, data.goal_seeds - data.remaining_seeds));

        if (data.goal_cascades != 0)
            hud.SendMessage("ClearObjective", new ObjectiveData(PuzzleObjectiveType.CASCADE, data.goal_cascades - data.remaining_cascades));

        if (data.goal_combo != 0)
            hud.SendMessage("ClearObjective", new ObjectiveData(PuzzleObjectiveType.CLUSTER, (data.comboAchieved) ? 1 : 0));

        if (data.goal_boardClear)
            hud.SendMessage("ClearObjective", new ObjectiveData(PuzzleObjectiveType.BOARD_CLEAR, (data.boardClear) ? 1 : 0));

        foreach (int color in data.colorsCleared) {
            hud.SendMessage("ClearObjective", new ObjectiveData(PuzzleObjectiveType.COLOR_CLEAR, color));
        }

        if (finished) {
            PuzzleComplete();
        }

        base.UpdateStats();

        // Once the level is complete the reset hint is not pulsed; otherwise it pulses when no
        // pushes remain or the board is empty.
        if (!isLevelComplete) {
            if (pushes == 0 || _board.isEmpty) { hud.SendMessage("PulseResetPuzzle"); }
        }
    }

    public override IEnumerator DoPush(Hex hex) {
        // The base push runs as a separate coroutine, so pushes is read when that coroutine first
        // yields or ends, and this method returns at once.
        StartCoroutine(base.DoPush(hex));
        hud.SendMessage("SetPushesRemaining", pushes);
        return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    }

    public override IEnumerator StartFromLevel(int levelNumber) {
        yield return StartCoroutine(StartLevel(levelNumber));
    }

    public override IEnumerator StartLevel(int levelNumber) {
        print("START LEVEL " + levelNumber);
        hud.SendMessage("HidePuzzleComplete");
        hud.SendMessage("ClearObjectives");
        hud.SendMessage("ResetPuzzleReset");

        yield return null;

        // The board reset comes before base.StartLevel, and puzzle goals and gems are built only
        // after that coroutine finishes.
        _board.Reset();

        yield return StartCoroutine(base.StartLevel(levelNumber));

        currentPuzzle.Reset();
        PopulateGoals();
        PopulateInitialGems();
        hud.SendMessage("SetSaturation", 11);
    }

    public override IEnumerator RestartLevel() {
        print("RESTART LEVEL");
		Tracking.Track(Tracking.LEVEL_RESTART + "_" + Enum.GetName(typeof(GameMode), Game.lastGameMode), currentLevelId.ToString());

        hud.SendMessage("HidePuzzleComplete");
        hud.SendMessage("ClearObjectives");
        hud.SendMessage("ResetPuzzleReset");

        yield return null;
		
		// Restart keeps the loaded level: it empties gems and board state instead of resetting the
		// board, clears pending animations, then rebuilds goals, gems and pushes.
		_board.ClearGems();
		_board.state.Reset();
        isLevelComplete = false;
        
        currentPuzzle.Reset();

        yield return null;

        Managers.Animator.Clear();

        PopulateGoals();
        PopulateInitialGems();
        GeneratePushes();
        UpdateClears();

        hud.SendMessage("SetSaturation", 11);

        _board.BroadcastMessage("EnableCursor");
    }

    public override IEnumerator NextLevel() {
        // The level id is incremented in place before StartLevel receives it.
        yield return StartCoroutine(StartLevel(_currentLevelId+=1));
    }

    public override void UpdateSaturation() { }

    public override void PuzzleComplete() {
		int puzzSet = _currentLevelId / 10;
		int puzzLevel = _currentLevelId % 10;
		PuzzleController.instance.SetPuzzleCompleted(puzzSet, puzzLevel);
        isLevelComplete = true;
        _board.BroadcastMessage("DisableCursor");

        bool allowNextPuzzle = true;
        // The tenth puzzle of a set (slot 9) offers a next puzzle only if the following set is
        // unlocked, and the final level id never offers one.
        if(puzzLevel == 9)
            allowNextPuzzle = PuzzleController.instance.IsPuzzleSetUnLocked(puzzSet + 1);
        print(numLevels + "ARGAr");
        if(_currentLevelId + 1 >= numLevels)
            allowNextPuzzle = false;
        print("Allow Next Puzzle:" + allowNextPuzzle);
        hud.SendMessage("ShowPuzzleComplete", allowNextPuzzle);
    }

    public override bool finished {
        get {
            Puzzle data = currentPuzzle;

            // Every check must pass; a combo goal of 1 or less never blocks completion.
            if (data.goal_boardClear && !data.boardClear)
                return false;

            if (data.remaining_cascades > 0)
                return false;

            if (data.remaining_seeds > 0)
                return false;

            if (data.goal_combo > 1 && !data.comboAchieved)
                return false;
			
			// Color goals count as met once as many colors are cleared as there are color goals,
			// without matching specific colors.
			if(data.colorsCleared.Count < data.goal_colorClears.Count)
				return false;
			
            return true;
        }
    }
}
