/// <summary>
/// Pairs a score with a gem, tagged "board". Unlike the other board actions, it sets no index.
/// </summary>
[System.Serializable]
public class ActionScoreCallout : GameAction{
	public Score score;
	public Gem gem;
	
	public ActionScoreCallout( Score score, Gem gem) : base("board"){ 
		this.score = score;
		this.gem = gem;
	}
}
