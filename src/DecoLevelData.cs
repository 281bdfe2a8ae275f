/// <summary>
/// A decoration named by a type string, placed at one hex.
/// </summary>
[System.Serializable]
public class DecoLevelData {
	public string type;
	public Hex hex;

	public DecoLevelData(string type, Hex hex){
		this.type = type;
		this.hex = hex;
	}
}
