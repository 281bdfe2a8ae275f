/*
 * On touch down, sends RestartLevel to the game instance.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class HudResetPuzzle : MonoBehaviour {
	
	public virtual void OnTouchDown() {
		Game.instance.SendMessage("RestartLevel");
	}

	public virtual void Main() {
	}
}
