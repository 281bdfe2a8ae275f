/*
 * Touching tracks the event by last game mode and opens a tweet with score and mode filled in.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TwitterLink : MonoBehaviour
{
	public string mode = "Campaign";
	public int score;
	/// <summary>
	/// {0:#,0} groups digits, so 12345 becomes 12,345 under an English culture.
	/// </summary>
	private string url = "http://twitter.com/intent/tweet?text=I%20just%20scored%20{0:#,0}%20points%20playing%20{1}%20mode%20in%20Fractal%20by%20@examplestudio!&hashtags=makebloomsnotwar";
	private string _tweetLink;

	public void OnTouchDown()
	{
		Tracking.Track(Tracking.TWITTER + "_" + Enum.GetName(typeof(GameMode),Game.lastGameMode));
		_tweetLink = String.Format (url, score, mode);
		Application.OpenURL(_tweetLink);
	}
}
