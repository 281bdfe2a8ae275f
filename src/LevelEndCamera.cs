/*
 * Shows or hides the level-end view by toggling this object's camera.
 */
using UnityEngine;

[System.Serializable]
public class LevelEndCamera : MonoBehaviour
{
	public virtual void ShowLevelEnd ()
	{
		camera.enabled = true;
	}
	
	public virtual void HideLevelEnd ()
	{
		camera.enabled = false;
	}
}
