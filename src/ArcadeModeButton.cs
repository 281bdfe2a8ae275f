/*
 * On touch, sends SetArcadeMode with this button's style to the menu controller.
 */
using UnityEngine;

[System.Serializable]
public class ArcadeModeButton : MonoBehaviour
{
	public ArcadeGameStyle arcadeStyle;
	
	public void OnTouchDown ()
	{
		MenuController.instance.SendMessage("SetArcadeMode", arcadeStyle);
	}
}
