/// <summary>
/// Bundles game-over data tagged "game": the mode, the level and three stats. The total is held as
/// a ScoreStat, not a plain Stat.
/// </summary>
[System.Serializable]
public class ActionGameOver : GameAction{
	public GameMode mode;
	public int level;
	public Stat startStat;
	public Stat bonusStat;
	public ScoreStat totalStat;

	public ActionGameOver( GameMode mode, int level, Stat startStat, Stat bonusStat, ScoreStat totalStat ) : base("game"){
		this.mode = mode;
		this.level = level;
		this.startStat= startStat;
		this.bonusStat = bonusStat;
		this.totalStat = totalStat;
	}
}
