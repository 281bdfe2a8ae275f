/// <summary>
/// Carries a level number, an array of stats and a separate total Stat, tagged "game".
/// </summary>
[System.Serializable]
public class ActionLevelEnd : GameAction{
	public int level;
	public Stat[] stats;
	public Stat total;
	
	public ActionLevelEnd( int level, Stat[] stats, Stat total ) : base("game"){
		this.level = level;
		this.stats = stats;
		this.total = total;
	}
}
