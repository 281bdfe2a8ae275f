// A congratulation line for zero-based levels minLevel..maxLevel (inclusive).
[System.Serializable]
public class GameOverCongrats {
	public int minLevel;
	public int maxLevel;
	public string smallText;
	public string bigText;
}
