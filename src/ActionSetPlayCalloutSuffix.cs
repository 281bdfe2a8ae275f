/// <summary>
/// Carries a suffix string for play-by-play callouts, tagged "playbyplay".
/// </summary>
[System.Serializable]
public class ActionSetPlayCalloutSuffix : GameAction{
	public string suffix;
	
	public ActionSetPlayCalloutSuffix( string suffix ) : base("playbyplay") { this.suffix = suffix; }
}
