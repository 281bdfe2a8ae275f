/*
 * Forwards time bonuses and level completion from the HUD to the arcade timer, running added time
 * as a coroutine.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class ArcadeHud : Hud {
	
	public ArcadeTimer timer;
	
	public override void AddTime(float seconds) {
		StartCoroutine(timer.AddTime(seconds));
	}
	
	public override void LevelComplete() {
		timer.LevelComplete();
	}
}
