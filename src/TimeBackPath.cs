/*
 * Mirrors PushGemClearPath for arcade mode. The base clear animation runs only for pushback gems,
 * and only while the game is in arcade mode.
 */
using UnityEngine;

[System.Serializable]
public class TimeBackPath : GemClearPath{
	public TimeBackPath(){ }
	
	public override void AnimateGemClear(GameObject gem){
		if(Game.instance.mode == GameMode.ARCADE){
			Gem gemScript = gem.GetComponent(typeof(Gem)) as Gem;
			if(gemScript.isPushback) base.AnimateGemClear(gem);
		}
	}
}
