/// <summary>
/// Records a push from a hex with a color id and bonus flag, tagged "board". Index comes from the
/// hex's hash code, not from a gem's.
/// </summary>
[System.Serializable]
public class ActionPushFrom : GameAction{
	public Hex hex;
	public int color_id;
	public bool isBonus;
	
	public ActionPushFrom( Hex hex, int color_id, bool isBonus ) : base("board"){
		this.hex = hex;
		this.color_id = color_id;
		this.isBonus = isBonus;
		index = hex.GetHashCode();
	}
}
