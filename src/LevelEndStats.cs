/// <summary>
/// Counters for the level-end screen; Reset sets all five to 0.
/// </summary>
[System.Serializable]
public class LevelEndStats {
	public int lastScore;
	public int overclear;
	public int cascades;
	public int largestCluster;
	public int blooms;

	public virtual void Reset() {
		lastScore = 0;
		overclear = 0;
		cascades = 0;
		largestCluster = 0;
		blooms = 0;
	}
}
