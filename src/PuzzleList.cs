using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The list of a puzzle set's puzzles (PuzzleSetMenu.puzzleMenuReference): one PuzzleModeButton
/// row per puzzle, zSpacing apart.
/// </summary>
[System.Serializable]
public class PuzzleList : MonoBehaviour
{
	public GameObject rowPrefab;
	public float zSpacing;
	private List<GameObject> _rows = new List<GameObject>();
	private int _setId = -1;

	// Rebuilt whenever the menu shows again, so stars and the selected row follow the game.
	public virtual void OnEnable()
	{
		if (_setId >= 0) PuzzleSetChanged(_setId);
	}

	public virtual void PuzzleSetChanged(int setId)
	{
		_setId = setId;
		foreach (var row in _rows) Destroy(row);
		_rows.Clear();
		var ids = DataProvider.instance.puzzles[setId].puzzles;
		for (int i = 0; i < ids.Length; i++)
		{
			var pos = transform.TransformPoint(Vector3.back * (zSpacing * i));
			var row = (GameObject)Instantiate(rowPrefab, pos, transform.rotation);
			row.transform.parent = transform;
			var button = (PuzzleModeButton)row.GetComponent(typeof(PuzzleModeButton));
			button.puzzleName = Localization.Do(ids[i]);
			// The number encodes set and slot (set*10+slot), as PuzzleGame decodes it.
			button.puzzleNumber = setId * 10 + i;
			row.name = "Puzzle" + (button.puzzleNumber + 1);
			button.isSelected = Game.instance && Game.instance.mode == GameMode.PUZZLE && button.puzzleNumber == Game.levelToLoad;
			button.completed = PuzzleController.instance.IsPuzzleCompleted(setId, i);
			_rows.Add(row);
		}
	}
}
