/// <summary>
/// Describes a gem to create at a hex, tagged "board". The constructor sets the gem's core
/// attributes and defaults the animation to NORMAL. SetFromHex and Animate each return the same
/// instance, so optional settings can be chained straight after construction.
/// </summary>
[System.Serializable]
public class ActionCreateGem : GameAction{
	public GemType type;
	public Hex hex;
	public int color_id;
	public bool isBonus;
	public bool isPushback;
	public Hex fromHex;
	public GemAnimationType animType;
	
	public ActionCreateGem( Hex hex, GemType type, int color_id, bool isBonus, bool isPushback ) : base("board"){
		this.hex = hex;
		this.type = type;
		this.color_id = color_id;
		this.isBonus = isBonus;
		this.isPushback = isPushback;
		animType = GemAnimationType.NORMAL;
	}

	public virtual ActionCreateGem SetFromHex(Hex hex){
		this.fromHex = hex;
		return this;
	}
	
	public virtual ActionCreateGem Animate(GemAnimationType animType){
		this.animType = animType;
		return this;
	}
}
