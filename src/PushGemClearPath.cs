/*
 * Limits the base gem-clear animation to pushback gems in campaign mode. In any other mode, or for
 * non-pushback gems, AnimateGemClear does nothing.
 */
using UnityEngine;

[System.Serializable]
public class PushGemClearPath : GemClearPath{
	public PushGemClearPath(){ }
	
	public override void AnimateGemClear(GameObject gem){
		if(Game.instance.mode == GameMode.CAMPAIGN){
			Gem gemScript = gem.GetComponent(typeof(Gem)) as Gem;
			if(gemScript.isPushback) base.AnimateGemClear(gem);
		}
	}
}
