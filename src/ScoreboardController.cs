/*
 * Keeps per-mode local high-score tables and saved progress in PlayerPrefs, and posts scores to
 * online leaderboards. Awake registers one ScoreboardInfo each for campaign and three arcade
 * modes, fills each with ten entries loaded from PlayerPrefs and restores the chosen game network.
 * CheckForHighScore ranks a finished run into its mode's table, saves the table, trims it to ten
 * entries and posts the score, plus the time for arcade modes. CheckForSavedHighScores,
 * SaveLocalHighScoresList and LogScores index ten entries, so they depend on Awake having filled
 * the tables.
 */
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class ScoreboardController : MonoBehaviour {

	public static ScoreboardController instance;
	
	private GameNetwork _currentGameNetwork;
	private string _gameNetworkPlayerPrefsKey = "Game_Network";
	private string _campaignProgressPlayerPrefsKey = "Campaign_Progress";
	private string _puzzleProgressPlayerPrefsKey = "Puzzle_Progress";
	/// <summary>
	/// This sets the length of every local table and the number of PlayerPrefs slots read and
	/// written per mode.
	/// </summary>
	public static int LOCAL_HIGHSCORE_COUNT = 10;
	public Dictionary<GameMode, ScoreboardInfo> scoreboards;
	
	public virtual void Awake () 
	{
		scoreboards = new Dictionary<GameMode, ScoreboardInfo>();
		
		ScoreboardInfo sb;
		
		// The arguments are the list, the name used in PlayerPrefs keys, the arcade flag, then OF
		// score, OF time, GC score and GC time board ids; campaign gets no time boards.
		sb = new ScoreboardInfo(new List<HighScore>(), "Campaign", false, "762166", string.Empty, "Fractal.Campaign", string.Empty);
		scoreboards[GameMode.CAMPAIGN] = sb;
		
		sb = new ScoreboardInfo(new List<HighScore>(), "ArcadeSpeed", true, "762206", "762176", "Fractal.Arcade_Speed_Score", "Fractal.Arcade_Speed_Time");
		scoreboards[GameMode.ARCADE_SPEED] = sb;
		
		sb = new ScoreboardInfo(new List<HighScore>(), "ArcadeAgility", true, "762186", "762216", "Fractal.Arcade_Agility_Score", "Fractal.Arcade_Agility_Time");
		scoreboards[GameMode.ARCADE_AGILITY] = sb;
		
		sb = new ScoreboardInfo(new List<HighScore>(), "ArcadeConfidence", true, "762196", "762226", "Fractal.Arcade_Confidence_Score", "Fractal.Arcade_Confidence_Time");
		scoreboards[GameMode.ARCADE_CONFIDENCE] = sb;
		
		// populate highscore lists
		foreach (ScoreboardInfo scoreboard in scoreboards.Values) 
		{
			PopulateHighScores(scoreboard);
		}
		
		// With no saved value, this reads 0 and casts it to GameNetwork.
		_currentGameNetwork = (GameNetwork)PlayerPrefs.GetInt(_gameNetworkPlayerPrefsKey,0);
	}
	
	// accessors
	public virtual GameNetwork currentGameNetwork
	{
		get { return _currentGameNetwork; }
		set 
		{
			_currentGameNetwork = value;
			PlayerPrefs.SetInt(_gameNetworkPlayerPrefsKey,(int)value);
		}
	}
	
	public virtual float puzzleProgress
	{
		get { return PlayerPrefs.GetFloat(_puzzleProgressPlayerPrefsKey,0); }
		set 
		{
			// Clamps to the range 0 to 1: 1.5 becomes 1 and -0.2 becomes 0, while NaN fails the
			// first test and becomes 1.
			if (!(value < 1)) value = 1;
			else if (!(value > 0)) value = 0;
			PlayerPrefs.SetFloat(_puzzleProgressPlayerPrefsKey,value);
		}
	}
	
	public virtual void SetModesUnlocked (bool isUnlocked)
	{
		// The flag can only be turned on here; passing false leaves any saved value as it is.
		if (isUnlocked) PlayerPrefs.SetInt("GameModesUnlocked", 1);
	}
	
	public virtual bool GetModesUnlocked ()
	{
		return PlayerPrefs.GetInt("GameModesUnlocked") == 1;
	}
	
	public virtual void SetHighestLevel (GameMode gameMode, int level)
	{
		// The saved value only ever rises; a lower or equal level is ignored.
		if (level > GetHighestLevel(gameMode)) PlayerPrefs.SetInt(gameMode.ToString() + "_HighestLevel", level);
	}
	
	public virtual int GetHighestLevel (GameMode gameMode)
	{
		return PlayerPrefs.GetInt(gameMode.ToString() + "_HighestLevel", 0);
	}
	
	public virtual bool CheckForSavedHighScores (GameMode gameMode)
	{
		// check for non-zero score in any spot
		var scoreboard = scoreboards[gameMode];
		// The loop indexes ten entries, which PopulateHighScores supplies even on a fresh install,
		// as zeros.
		for (var i = 0; i < LOCAL_HIGHSCORE_COUNT; i++) if (scoreboard.highScores[i].score > 0) return true;
		return false;
	}
	
	public virtual void CheckForHighScore (HighScore score, GameMode gameMode)
	{
		// don't bother if playing puzzle mode
		if (gameMode == GameMode.PUZZLE) return;
		
		// save max level reached
		SetHighestLevel(gameMode, score.level);
		
		// check for new high score
		var scoreboard = scoreboards[gameMode];
		HighScore currentHS;
		int i = 0;
		bool ins = false;
		int insPos = 0;
		// A higher score inserts at the first lower entry. On an equal score the run goes ahead of
		// the first tied entry whose level it matches or beats. With 500/L3, 400/L5, 400/L2 and a
		// new 400/L4, the check at i = 1 fails and the entry is inserted at i = 2. A score below
		// all ten is not inserted.
		for (i = 0; i < LOCAL_HIGHSCORE_COUNT; i++) 
		{
			currentHS = scoreboard.highScores[i];
			if (score.score > currentHS.score) 
			{
				ins = true;
				insPos = i;
				break;
			}
			else if (score.score == currentHS.score) 
			{
				insPos = i;
				if (score.level >= currentHS.level) 
				{
					ins = true;
					break;
				}
			}
		}
		
		if (ins) 
		{
			// insert highscore at the appropriate position
			scoreboard.highScores.Insert(insPos, score);
			
			// save back to persistant storage
			SaveLocalHighScoresList(scoreboards[gameMode]);
		}
		
		// make sure we haven't exceeded the max high score list length
		while (scoreboard.highScores.Count > LOCAL_HIGHSCORE_COUNT) scoreboard.highScores.RemoveAt(scoreboard.highScores.Count-1);
		
		// post score
		PostScoreToLeaderboard(score.score, scoreboard.scoreOFLeaderboardId, false);
		
		if (scoreboard.isArcade) 
		{
			// For arcade modes the score must be an ArcadeHighScore. The time is sent in whole
			// hundredths, so 12.345 seconds becomes 1234.
			var hs = score as ArcadeHighScore;
			var hundredths = (int)Mathf.Floor(hs.time*100);
			PostScoreToLeaderboard(hundredths, scoreboard.timeOFLeaderboardId, true);
		}
	}
	
	public virtual void PostScoreToLeaderboard (int score, string leaderboardId, bool isTime)
	{
		var timeText = string.Empty;
		if (isTime) timeText = string.Format("{0}:{1:00}.{2:0}", Mathf.Floor(score/6000), Mathf.Floor(score/100) % 60, score % 100);
		// Callers pass the OF board ids (scoreOFLeaderboardId, timeOFLeaderboardId).
		Leaderboards.Post(GameNetwork.OPENFEINT.ToString(), leaderboardId, score);
	}
	
	public virtual void ShowLeaderboard ()
	{
		// show current leaderboard
		if (_currentGameNetwork == GameNetwork.OPENFEINT) 
		{
			ShowDefaultOpenFeintLeaderboard();
		}
		else 
		{
			ShowDefaultGameCenterLeaderboard();
		}
	}
	
	public virtual void ShowDefaultOpenFeintLeaderboard ()
	{
		ShowLeaderboard(GameMode.CAMPAIGN, false, GameNetwork.OPENFEINT);
	}
	
	public virtual void ShowDefaultGameCenterLeaderboard ()
	{
		ShowLeaderboard(GameMode.CAMPAIGN, false, GameNetwork.GAMECENTER);
	}
	
	public virtual void ShowLeaderboard (GameMode gameMode, bool isTime, GameNetwork gameNetwork)
	{
		var lbId = string.Empty;
		if (gameNetwork == GameNetwork.OPENFEINT) 
		{
			// open feint
			if (isTime)
			{
				lbId = scoreboards[gameMode].timeOFLeaderboardId;
			}
			else 
			{
				lbId = scoreboards[gameMode].scoreOFLeaderboardId;
			}
			
			// A board with an empty id shows nothing, so asking for a campaign time board has no
			// effect.
			if (lbId != string.Empty) 
			{
				Leaderboards.Show(gameNetwork.ToString(), lbId);
			}
		}
		else 
		{
			// game center
			if (isTime)
			{
				lbId = scoreboards[gameMode].timeGCLeaderboardId;
			}
			else 
			{
				lbId = scoreboards[gameMode].scoreGCLeaderboardId;
			}
			
			if (lbId != string.Empty)
			{
				Leaderboards.Show(gameNetwork.ToString(), lbId);
			}
		}
	}
	
	/// <summary>
	/// Entries are appended in slot order from keys such as HighScore_&lt;name&gt;_Score_&lt;i&gt;.
	/// Missing keys read as 0, so a fresh install gets ten zero entries per mode.
	/// </summary>
	private void PopulateHighScores (ScoreboardInfo scoreboard) 
	{
		int i = 0;
		string key;
		int score;
		int level;
		float time;
		for (i = 0; i < LOCAL_HIGHSCORE_COUNT; i++)
		{
			// score
			key = "HighScore_" + scoreboard.name + "_Score_" + i;
			score = PlayerPrefs.GetInt(key, 0);
			// level
			key = "HighScore_" + scoreboard.name + "_Level_" + i;
			level = PlayerPrefs.GetInt(key, 0);
			
			// add to appropriate list
			if (scoreboard.isArcade) 
			{
				// time
				key = "HighScore_" + scoreboard.name + "_Time_" + i;
				time = PlayerPrefs.GetFloat(key, 0);
				
				// arcade
				ArcadeHighScore ahs = null;
				ahs = new ArcadeHighScore(score, level, time);
				scoreboard.highScores.Add(ahs);
			}
			else 
			{
				// campaign
				HighScore hs = null;
				hs = new HighScore(score,level);
				scoreboard.highScores.Add(hs);
			}
		}
	}
	
	public virtual void SaveAllLocalHighScores ()
	{
		foreach (ScoreboardInfo sb in scoreboards.Values) 
		{
			SaveLocalHighScoresList(sb);
		}
	}
	
	public virtual void SaveLocalHighScoresList (ScoreboardInfo scoreboard)
	{
		HighScore hs = null;
		string key;
		// Only the first ten entries are written; arcade tables also store each entry's time, so
		// their entries must be ArcadeHighScore.
		for (int i = 0; i < LOCAL_HIGHSCORE_COUNT; i++)
		{
			hs = scoreboard.highScores[i];
			
			// score
			key = "HighScore_" + scoreboard.name + "_Score_" + i;
			PlayerPrefs.SetInt(key, hs.score);
			
			// level
			key = "HighScore_" + scoreboard.name + "_Level_" + i;
			PlayerPrefs.SetInt(key, hs.level);
			
			// time
			if (scoreboard.isArcade) 
			{
				var ahs = hs as ArcadeHighScore;
				key = "HighScore_" + scoreboard.name + "_Time_" + i;
				PlayerPrefs.SetFloat(key, ahs.time);
			}
		}
	}
	
	public virtual void LogScores ()
	{
		int i;
		foreach (ScoreboardInfo sb in scoreboards.Values) 
		{
			print(sb.name);
			for (i = 0; i < LOCAL_HIGHSCORE_COUNT; i++) 
			{
				// Ranks are printed one-based, next to each entry's ToString.
				print("(" + (i+1) + ") " + sb.highScores[i].ToString());
			}
		}
	}
}
