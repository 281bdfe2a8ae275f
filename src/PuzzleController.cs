using UnityEngine;

// Puzzle completion, saved in PlayerPrefs as Puzzle_<set>_<slot> = 1.
[System.Serializable]
public class PuzzleController : MonoBehaviour {
	public static PuzzleController instance;

	public virtual void Awake() {
		instance = this;
	}

	public virtual void SetPuzzleCompleted(int set, int slot) {
		PlayerPrefs.SetInt("Puzzle_" + set + "_" + slot, 1);
		ScoreboardController.instance.puzzleProgress = GetPuzzleProgress();
	}

	public virtual bool IsPuzzleCompleted(int set, int slot) {
		return PlayerPrefs.GetInt("Puzzle_" + set + "_" + slot, 0) == 1;
	}

	// Set 0 is always open; set n opens once every puzzle of set n-1 is completed.
	public virtual bool IsPuzzleSetUnLocked(int set) {
		PuzzleSetData[] sets = DataProvider.instance.puzzles;
		if (set <= 0) return true;
		if (set >= sets.Length) return false;
		for (int slot = 0; slot < sets[set - 1].puzzles.Length; slot++) {
			if (!IsPuzzleCompleted(set - 1, slot)) return false;
		}
		return true;
	}

	// Completed puzzles over all puzzles, 0..1.
	public virtual float GetPuzzleProgress() {
		int total = 0;
		int done = 0;
		PuzzleSetData[] sets = DataProvider.instance.puzzles;
		for (int set = 0; set < sets.Length; set++) {
			for (int slot = 0; slot < sets[set].puzzles.Length; slot++) {
				total++;
				if (IsPuzzleCompleted(set, slot)) done++;
			}
		}
		return (total == 0) ? 0 : (float)done / total;
	}
}
