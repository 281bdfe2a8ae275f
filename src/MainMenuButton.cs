/*
 * Menu button whose extra action returns the menu controller to its default menu.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuButton : MenuButton
{
	public override void AdditionalButtonAction()
	{
		MenuController.instance.ReturnToDefaultMenu();
	}
}
