/// <summary>
/// Serializable record of a gem type, a timing value and a detonate flag.
/// </summary>
[System.Serializable]
public class PowerupInfo {
	public GemType type;
	public int timing;
	public bool detonate;

	public PowerupInfo(GemType type, int timing, bool detonate){
		this.type = type;
		this.timing = timing;
		this.detonate = detonate;
	}
}
