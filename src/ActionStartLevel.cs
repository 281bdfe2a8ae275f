/// <summary>
/// Signals a level start with its number, tagged "board" rather than "game".
/// </summary>
[System.Serializable]
public class ActionStartLevel : GameAction {
	public int level;
	
	public ActionStartLevel( int level ) : base("board"){ 
		this.level = level;
	}
}
