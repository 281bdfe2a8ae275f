/*
 * Resets the parent menu, hides camera menus, resumes the game and hides the controller's
 * containers.
 */
using UnityEngine;

[System.Serializable]
public class ResumeGameButton : MenuButton
{
	public override void AdditionalButtonAction()
	{
		parentScriptObject.SendMessage("ResetMenu");
		Cameras.instance.BroadcastMessage ("HideMenu");
		Game.instance.Resume();
		MenuController.instance.Hide ();
	}
}
