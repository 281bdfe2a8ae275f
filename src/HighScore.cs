/// <summary>
/// A score with the level reached; ToString gives "Score:1200 Level:3".
/// </summary>
[System.Serializable]
public class HighScore {
	public int score;
	// One-based level reached.
	public int level;

	public HighScore(int score, int level) {
		this.score = score;
		this.level = level;
	}

	public override string ToString() {
		return string.Format("Score:{0} Level:{1}", score, level);
	}
}
