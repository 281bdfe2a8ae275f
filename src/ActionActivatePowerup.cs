/// <summary>
/// Describes a powerup activation for a gem. It passes "board" to the GameAction base and sets
/// index from the gem's hash code.
/// </summary>
[System.Serializable]
public class ActionActivatePowerup : GameAction{
	public Gem gem;
	public ActionActivatePowerup( Gem gem ) : base("board"){ 
		this.gem = gem;
		index = gem.GetHashCode();
	}
}
