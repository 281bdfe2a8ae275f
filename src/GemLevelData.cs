/// <summary>
/// Placement of one gem in a level: its hex, kind, colour, bonus flag and pushback flag.
/// </summary>
[System.Serializable]
public class GemLevelData {
	public Hex hex;
	public GemType type;
	public int color_id;
	public bool isBonus;
	public bool isPushback;
}
