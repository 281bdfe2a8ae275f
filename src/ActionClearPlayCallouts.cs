/// <summary>
/// Holds no data of its own beyond its type and the "playbyplay" tag passed to the base.
/// </summary>
[System.Serializable]
public class ActionClearPlayCallouts : GameAction{
	public ActionClearPlayCallouts() : base("playbyplay"){}
}
