/*
 * Fades this object's Quad toward transparent black as the push count rises: below 10 pushes the
 * alpha is 1 minus pushes/10, and at 10 or more it is 0. Each change runs a half-second linear
 * tween, then hides the renderer once the alpha is zero.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EdgeBurn :MonoBehaviour{
	private Quad _quad;
	private int _lastPushes=-1;
	
	public virtual void Awake(){
		_quad=(Quad)this.GetComponent (typeof(Quad));
	}
	
	public virtual IEnumerator SetSaturation (int pushes){
		if (pushes == _lastPushes)
		    yield break;
		    
		float saturation=0f;
		if (pushes < 10){
			// For example, 3 pushes gives alpha 0.7. Converting to float first keeps the division
			// from being integer division.
			saturation=1-System.Convert.ToSingle(pushes)/10;
		}
		renderer.enabled=true;		
		
		Color colorTo=Color.black;
		colorTo.a=saturation;
		iTween.Stop (this.gameObject);
		// Waits one frame after stopping the old tween so it is cleared before the new tween is
		// added.
		yield return null;
		iTween.ValueTo(this.gameObject,iTween.Hash ("from", this._quad.color, "to", colorTo, "time", 0.5f, "onupdate", "SetColor", "easetype", "linear", "oncomplete", "CheckRendering"));
		_lastPushes=pushes;
	}
	
	public virtual void CheckRendering (){
		if (_quad.color.a == 0){
			renderer.enabled=false;
		}
		else{
			renderer.enabled=true;
		}		
	}
}
