/*
 * Restart button that plays the game-over screen's exit transition, then has the menu controller
 * reload the last campaign or arcade mode.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RestartGameButton : MenuButton
{
	public override void AdditionalButtonAction()
	{
		StartCoroutine(_restart());
	}
	
	private IEnumerator _restart()
	{
		var menuButtons = parentScriptObject.GetComponent (typeof(MenuButtons)) as MenuButtons;
		var goScreen = menuButtons.defaultInnerMenu.GetComponent (typeof(GameOverScreen)) as GameOverScreen;
		yield return StartCoroutine(goScreen.TransitionOut());
		MenuController.instance.LoadLastMode();
	}
}
