using UnityEngine;

/// <summary>
/// Starts the campaign at level 1 (SetCampaignMode takes a one-based level).
/// </summary>
[System.Serializable]
public class CampaignButton : MenuButton
{
	public override void AdditionalButtonAction()
	{
		// Run on the controller, which outlives this menu when the game loads.
		MenuController.instance.StartCoroutine(MenuController.instance.SetCampaignMode(1));
	}
}
