/*
 * Restarts the current puzzle level and closes the menus; does nothing once the level is complete.
 */
using UnityEngine;

[System.Serializable]
public class RestartPuzzleButton : MenuButton
{
	public override void AdditionalButtonAction()
	{
		var pg = Game.instance as PuzzleGame;
		if (!pg.isLevelComplete) {
			pg.StartCoroutine(pg.RestartLevel());
			parentScriptObject.SendMessage("ResetMenu");
			Cameras.instance.BroadcastMessage ("HideMenu");
			Game.instance.Resume();
			MenuController.instance.Hide ();
		}
	}
}
