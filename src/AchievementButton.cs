/*
 * A button component that caches the scoreboard singleton on Start and only logs a message when
 * touched.
 */
using UnityEngine;

[System.Serializable]
public class AchievementButton : MonoBehaviour {
	
	private ScoreboardController _scoreboard;
	
	public virtual void Start () 
	{
		_scoreboard = ScoreboardController.instance;
	}
	
	public virtual void OnTouchDown () 
	{
		print ("Achievement Button Pressed");
	}
	
}
