// A fixed score shown as is at every percent.
[System.Serializable]
public class LevelScoreStat : ScoreStat {
	public LevelScoreStat(string name, int score) : base(name, score, score) {
		percent = 0;
	}
}
