/*
 * Shows the arcade game's remaining time each frame as text and a wedge angle, flashing under ten
 * seconds. LevelComplete arms a flag that only the next AddTime passes on, then clears.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArcadeTimer : MonoBehaviour 
{
	public TextMesh textMesh;
	public Wedge wedge;

	public ArcadeTimerUpdate timerUpdate;
	public ArcadeTimerFlash flasher;

	ArcadeGame _game;

	void Start () 
	{
		_game = Game.instance as ArcadeGame;
		wedge.toAngle = 0;
	}


	bool _isFlashing = false;
	bool _showLevelComplete;
	
	/// <summary>
	/// Starts the timer update as a separate coroutine; the caller does not wait for it.
	/// </summary>
	public IEnumerator AddTime (float seconds)
	{
		StartCoroutine(timerUpdate.AddTime(seconds, _showLevelComplete));
		_showLevelComplete = false;
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	public void LevelComplete ()
	{
		_showLevelComplete = true;
	}
	
	void Update () 
    {
		// For 75.3 seconds: minutes 1, seconds 15.3, text "01:15.3".
		var minutes = (int)(_game.timeRemaining / 60);
		var secFloat = _game.timeRemaining - minutes * 60;
		textMesh.text = string.Format("{0:00}:{1:00.0}", minutes, secFloat);

		// One minute maps to 360 degrees, and the angle moves toward it by at most 3 degrees per
		// frame.
		wedge.toAngle = Mathf.MoveTowards(wedge.toAngle, _game.timeRemaining / 60 * 360, 3f);

		if (_game.timeRemaining < 10 && !_isFlashing)
		    startFlashing();
		else if (_game.timeRemaining > 10 && _isFlashing)
		    stopFlashing();
	}

	public void startFlashing () 
	{
		_isFlashing = true;
		flasher.flash(.2f);	
	}

	public void stopFlashing () 
	{
		_isFlashing = false;
		flasher.stopFlash();
	}
}
