/*
 * Touching this object opens the studio's web page in the browser.
 */
using UnityEngine;

[System.Serializable]
public class GalvaLinLink : MonoBehaviour
{
	public void OnTouchDown()
	{
		Application.OpenURL("http://www.studio.example");
	}
}
