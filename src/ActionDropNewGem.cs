/// <summary>
/// Holds the type, color id, bonus flag and pushback flag for a new gem, tagged "board". Unlike
/// ActionCreateGem, it names no target hex.
/// </summary>
[System.Serializable]
public class ActionDropNewGem : GameAction{
	public GemType type;
	public int color_id;
	public bool isBonus;
	public bool isPushback;
	
	public ActionDropNewGem( GemType type, int color_id, bool isBonus, bool isPushback ) : base("board"){
		this.type = type;
		this.color_id = color_id;
		this.isBonus = isBonus;
		this.isPushback = isPushback;
	}
}
