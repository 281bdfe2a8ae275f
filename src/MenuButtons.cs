using UnityEngine;

/// <summary>
/// On each menu object (every MenuButton's parentScriptObject): one selected button at a time and
/// the inner menu it opened.
/// </summary>
[System.Serializable]
public class MenuButtons : MonoBehaviour
{
	public GameObject defaultInnerMenu;
	private MenuButton _selected;
	private GameObject _currentInnerMenu;

	/// <summary>
	/// Synchronous, so the default inner menu (GameOverScreen) starts listening before the game
	/// queues its game-over action.
	/// </summary>
	public virtual void ActivateMenu()
	{
		gameObject.SetActiveRecursively(true);
		_resetSelected();
		foreach (MenuButton button in GetComponentsInChildren(typeof(MenuButton)))
		{
			HideInnerMenu(button.innerMenu);
			var unlockable = button as UnlockableMenuButton;
			if (unlockable)
			{
				HideInnerMenu(unlockable.unlockedInnerMenu);
				HideInnerMenu(unlockable.lockedInnerMenu);
			}
		}
		_currentInnerMenu = null;
		if (defaultInnerMenu) ShowInnerMenu(defaultInnerMenu);
	}

	public virtual void DeactivateMenu()
	{
		ResetMenu();
		gameObject.SetActiveRecursively(false);
	}

	public virtual void ResetMenu()
	{
		_resetSelected();
		HideCurrentInnerMenu();
		// Run on the controller: the background may be hidden with the menu assets (game over),
		// and its fade then finishes when they are shown again.
		MenuController.instance.StartCoroutine(MenuBackground.instance.MenuBackgroundHide());
	}

	public virtual void ButtonPressed(MenuButton button)
	{
		// MenuController is disabled while a mode is starting.
		if (!MenuController.instance.enabled) return;
		_resetSelected();
		_selected = button;
		button.ActivateButton();
		if (button.innerMenu)
		{
			HideCurrentInnerMenu();
			ShowInnerMenu(button.innerMenu);
		}
		button.AdditionalButtonAction();
		// The action may have closed this menu (main menu, resume); then there is nothing to mark.
		if (gameObject.activeInHierarchy) StartCoroutine(MenuBackground.instance.MenuBackgroundMove(button));
	}

	public virtual void HideInnerMenu(GameObject menu)
	{
		if (menu) menu.SetActiveRecursively(false);
	}

	public virtual void ShowInnerMenu(GameObject menu)
	{
		menu.SetActiveRecursively(true);
		_currentInnerMenu = menu;
	}

	public virtual void HideCurrentInnerMenu()
	{
		HideInnerMenu(_currentInnerMenu);
		_currentInnerMenu = null;
	}

	// ResetButton undoes the z shift of ActivateButton, so it is called only on the selected one.
	private void _resetSelected()
	{
		if (_selected) _selected.ResetButton();
		_selected = null;
	}
}
