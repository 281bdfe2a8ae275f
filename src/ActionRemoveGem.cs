/// <summary>
/// Describes removing a gem, with a clear flag, tagged "board" and indexed by the gem's hash code.
/// </summary>
[System.Serializable]
public class ActionRemoveGem : GameAction{
	public Gem gem;
	public bool clear;
	
	public ActionRemoveGem( Gem gem, bool clear ) : base("board"){
		this.gem = gem;
		this.clear = clear;
		index = gem.GetHashCode();
	}
}
