/*
 * Menu button that chooses its inner menu on touch: the unlocked or locked one, as the scoreboard
 * reports.
 */
using UnityEngine;

[System.Serializable]
public class UnlockableMenuButton : MenuButton 
{
	public GameObject unlockedInnerMenu;
	public GameObject lockedInnerMenu;
	

	public override void OnTouchDown ()
	{
		// Cleared before the base handler runs; AdditionalButtonAction picks the inner menu
		// instead.
		innerMenu = null;
		base.OnTouchDown ();
	}
	
	public override void AdditionalButtonAction ()
	{
		var scoreboard = ScoreboardController.instance;
		// Without a scoreboard no inner menu is shown.
		if (scoreboard) {
			parentScriptObject.SendMessage ("HideCurrentInnerMenu");
			if (scoreboard.GetModesUnlocked ()) {
				parentScriptObject.SendMessage ("ShowInnerMenu", unlockedInnerMenu);
			} else {
				parentScriptObject.SendMessage ("ShowInnerMenu", lockedInnerMenu);
			}
		}
		

	}
}
