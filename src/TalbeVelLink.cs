/*
 * Touching this object opens the publisher's web page in the browser.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TalbeVelLink : MonoBehaviour 
{
	public void OnTouchDown ()
	{
		Application.OpenURL ("http://www.publisher.example");
	}
}
