/*
 * Toggles this object's camera: on when the game shows or the menu hides, off otherwise.
 */
using UnityEngine;

[System.Serializable]
public class MainCamera : MonoBehaviour
{
	public virtual void HideMenu ()
	{
		camera.enabled = true;
	}
	
	public virtual void ShowMenu ()
	{
		camera.enabled = false;
	}
	
	public virtual void HideGame ()
	{
		camera.enabled = false;
	}
	
	public virtual void ShowGame ()
	{
		camera.enabled = true;
	}
}
