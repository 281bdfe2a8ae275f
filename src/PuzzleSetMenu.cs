/*
 * Builds the puzzle-set menu. Start creates one button per set in DataProvider's puzzle data,
 * stacks the buttons backward along local z and names each with a prefix plus its index.
 * ButtonPressed makes one button active, resets the previous one, sends UpdateBackground with the
 * button's position to this object, and tells the puzzle menu which set changed. OnEnable
 * reselects the set that holds Game.levelToLoad in puzzle mode and, once Start has run, refreshes
 * which sets are unlocked.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class PuzzleSetMenu : MonoBehaviour {
	
	public GameObject setButtonPrefab;
	public GameObject puzzleMenuReference;
	
	private DataProvider _dataProvider;
	
	public float zSpacing;
	
	private PuzzleSetButton _currentlySelectedButton;
	private string _puzzleSetPrefix = "PuzzleSetButton_";
	private PuzzleSetButton[] _setButtons;
	
	private bool _started;
	
	public virtual void Start () 
	{
		// consruct menu buttons
		_dataProvider = DataProvider.instance;
		var data = _dataProvider.puzzles;
		GameObject buttonObject = null;
		UnityScript.Lang.Array buttons = new UnityScript.Lang.Array();
		for (var i = 0; i < data.Length; i++) 
		{
			// Buttons step back by zSpacing each: with zSpacing 1.5, button 2 sits 3 units back in
			// this object's local space.
			var pos = transform.TransformPoint(Vector3.back * (zSpacing*i));
			buttonObject = Object.Instantiate(setButtonPrefab, pos, transform.rotation) as GameObject;
			buttonObject.transform.parent = gameObject.transform;
			buttonObject.transform.Rotate(Vector3.right * 90);
			// OnEnable finds buttons by this exact name, so the prefix and index must stay in step
			// with it.
			buttonObject.name = _puzzleSetPrefix + i;
			var spb = buttonObject.GetComponent(typeof(PuzzleSetButton)) as PuzzleSetButton;
			spb.puzzleSetMenuReference = this;
			spb.puzzleSetId = i;
			spb.SetName(Localization.Do(data[i].name));
			spb.SetAvailable(PuzzleController.instance.IsPuzzleSetUnLocked(i));
			
			// activate first
			if (i == 0) spb.OnTouchDown();
			
			buttons.Push(spb);
		}
		// The growable array is turned into a typed array so OnEnable can index it by set id.
		_setButtons = buttons.ToBuiltin(typeof(PuzzleSetButton)) as PuzzleSetButton[];
		
		_started = true;
		// The first OnEnable ran before the buttons existed.
		OnEnable();
	}
	
	public virtual void OnEnable () 
	{
		if (Game.instance) 
		{
			if (Game.instance.mode == GameMode.PUZZLE) 
			{
				// activate specific button
				var levelId = Game.levelToLoad;
				// The level id carries its set in the tens: level 23 gives set 2.
				var setId = (int)Mathf.Floor((float)levelId / 10);
				var setButtonObject = GameObject.Find(_puzzleSetPrefix + setId);
				if (setButtonObject) 
				{
					var setButton = setButtonObject.GetComponent(typeof(PuzzleSetButton)) as PuzzleSetButton;
					ButtonPressed(setButton);
				}
			}
		}
	
		// reset unlocked puzzles
		if (_started) 
		{
			for (var i = 0; i < _setButtons.Length; i++) 
			{
				var spb = _setButtons[i];
				spb.SetAvailable(PuzzleController.instance.IsPuzzleSetUnLocked(i));
			}
		}
	}
	
	public virtual void ButtonPressed (PuzzleSetButton puzzleButton) 
	{
		// Pressing the already active button, or any button while MenuController is disabled, does
		// nothing.
		if (_currentlySelectedButton != puzzleButton && MenuController.instance.enabled) 
		{
			if (_currentlySelectedButton) _currentlySelectedButton.ResetButton();
			_currentlySelectedButton = puzzleButton;
			_currentlySelectedButton.Activate();
			gameObject.SendMessage("UpdateBackground", puzzleButton.gameObject.transform.position);
			LoadPuzzleSet(puzzleButton.puzzleSetId);
		}
	}
	
	public virtual void LoadPuzzleSet (int setId) 
	{
		puzzleMenuReference.SendMessage("PuzzleSetChanged", setId);
	}
	
}
