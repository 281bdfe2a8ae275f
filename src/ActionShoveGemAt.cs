/// <summary>
/// Describes shoving at a hex in a direction, with cascade and trick-shot flags, tagged "board".
/// </summary>
[System.Serializable]
public class ActionShoveGemAt : GameAction{
	public Hex hex;
	public HexDirection direction;
	public bool cascade;
	public bool trickShot;
	
	public ActionShoveGemAt( Hex hex, HexDirection direction, bool cascade, bool trickShot ) : base("board"){
		this.hex = hex;
		this.direction = direction;
		this.cascade = cascade;
		this.trickShot = trickShot;
		// For a trick shot, index comes from the gem currently at the hex, looked up on the live
		// Board. That lookup needs Game.instance and its board to exist. Otherwise, index comes
		// from the hex's hash code.
		if(trickShot){
			var board = (Game.instance.board.GetComponent(typeof(Board)) as Board);
			var gem = board.GetGem(hex);
			index = gem.GetHashCode();
		} else {
			index = hex.GetHashCode();
		}
	}
}
