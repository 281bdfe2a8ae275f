/*
 * Touching opens a Facebook share page and tracks the event, tagged with the last game mode's
 * name.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FbLink : MonoBehaviour
{
	public void OnTouchDown()
	{
		Application.OpenURL("http://www.facebook.com/sharer/sharer.php?u=http://www.studio.example/games/fractal&t=the_title");
		Tracking.Track(Tracking.FACEBOOK + "_" + Enum.GetName(typeof(GameMode),Game.lastGameMode));

	}
}
