/*
 * Holds one game mode's local high-score list, the name used in its PlayerPrefs keys, an arcade
 * flag, and four leaderboard ids: score and time for each of two networks.
 */
using System.Collections.Generic;

[System.Serializable]
public class ScoreboardInfo {
	
	/// <summary>
	/// The list passed in is kept as is, so ScoreboardController's inserts and trims act directly
	/// on this object.
	/// </summary>
	public List<HighScore> highScores;
	public string name;
	public bool isArcade;
	public string scoreOFLeaderboardId;
	public string timeOFLeaderboardId;
	public string scoreGCLeaderboardId;
	public string timeGCLeaderboardId;
	
	public ScoreboardInfo (List<HighScore> highScores, string name, bool isArcade, string scoreOFLeaderboardId, string timeOFLeaderboardId, string scoreGCLeaderboardId, string timeGCLeaderboardId) 
	{
		// properties
		this.highScores = highScores;
		this.name = name;
		this.isArcade = isArcade;
		this.scoreOFLeaderboardId = scoreOFLeaderboardId;
		this.timeOFLeaderboardId = timeOFLeaderboardId;
		this.scoreGCLeaderboardId = scoreGCLeaderboardId;
		this.timeGCLeaderboardId = timeGCLeaderboardId;
	}
	
}
