// Stand-in for the online leaderboard services; records the scores posted and prints the board shown with its scores, highest first.
using System.Collections.Generic;
using System.Linq;

public static class Leaderboards
{
	public static readonly List<(string network, string board, int score)> posted = new List<(string, string, int)>();

	public static void Post(string network, string board, int score)
	{
		posted.Add((network, board, score));
	}

	public static void Show(string network, string board)
	{
		UnityEngine.Debug.Log("LEADERBOARD " + network + " " + board);
		foreach (var entry in posted.Where(p => p.network == network && p.board == board).OrderByDescending(p => p.score))
			UnityEngine.Debug.Log(entry.score.ToString());
	}
}
