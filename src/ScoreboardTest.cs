/*
 * An on-screen test panel for the scoreboard. It edits level, score and time as text fields and
 * has buttons to log scores, submit test entries, open the OpenFeint or Game Center leaderboards,
 * and switch the network to Game Center.
 */
using UnityEngine;

[System.Serializable]
public class ScoreboardTest : MonoBehaviour
{
	ScoreboardController _scoreboard;
	string score = "10";
	string time = "10.5";
	string level = "1";

	public virtual void Start() {
		_scoreboard = ScoreboardController.instance;
	}
	
	public virtual void OnGUI()
	{
	    // Each field is limited to 10 characters and is parsed only when a submit button is
	    // pressed. Text that does not parse makes int.Parse or float.Parse throw.
	    level = GUI.TextField(new Rect(10,140,100,20), level, 10);
	    score = GUI.TextField(new Rect(10,170,100,20), score, 10);
	    time = GUI.TextField(new Rect(10,200,100,20), time, 10);
	    
		if(GUI.Button(new Rect(10,70,50,30), "Log")) _scoreboard.LogScores();
		
		if(GUI.Button(new Rect(10,230,150,30), "Submit Campaign")) 
		{
			// The level field is ignored here. The integer overload of Random.Range excludes its
			// upper bound, so the level is a random whole number from 0 to 29.
			_scoreboard.CheckForHighScore(new HighScore(int.Parse(score), (int)Mathf.Round(Random.Range(0,30))), GameMode.CAMPAIGN);
		}
		
		if(GUI.Button(new Rect(10,260,150,30), "Submit Arcade"))
		{
			_scoreboard.CheckForHighScore(new ArcadeHighScore(int.Parse(score), (int)float.Parse(level), float.Parse(time)), GameMode.ARCADE_SPEED);
			// Repeating the score string gives each arcade mode a different, larger score: "10"
			// becomes 10, 1010 and 101010. A long score can overflow int when doubled or tripled,
			// and int.Parse then throws. The level is parsed as a float and truncated, so "2.7"
			// gives 2.
			_scoreboard.CheckForHighScore(new ArcadeHighScore(int.Parse(score + score), (int)float.Parse(level), float.Parse(time)), GameMode.ARCADE_AGILITY);
			_scoreboard.CheckForHighScore(new ArcadeHighScore(int.Parse(score + score + score), (int)float.Parse(level), float.Parse(time)), GameMode.ARCADE_CONFIDENCE);
		}
		
        if(GUI.Button(new Rect(10,350,150,30), "Show OF")) _scoreboard.ShowDefaultOpenFeintLeaderboard();
	    if(GUI.Button(new Rect(10,380,150,30), "Show GC")) _scoreboard.ShowDefaultGameCenterLeaderboard();
	    // This only sets the current network and makes no other call.
	    if(GUI.Button(new Rect(10,410,150,30), "Auth GC")) _scoreboard.currentGameNetwork = GameNetwork.GAMECENTER;
	}
}
