/// <summary>
/// Carries a play-by-play callout and a count, tagged "playbyplay", with index set from the
/// callout's hash code.
/// </summary>
[System.Serializable]
public class ActionPlayCallout : GameAction{
	public PlayCallout play;
	public int count;
	
	public ActionPlayCallout( PlayCallout play, int count ) : base("playbyplay"){
		this.play = play;
		this.count = count;
		index = play.GetHashCode();
	}
}
