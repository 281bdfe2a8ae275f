/*
 * PlayIn resets the scale to 1 and waits for the attached animation clip's length plus one second.
 * It then starts an endless ping-pong scale tween toward the scale field. PlayOut clears _throb,
 * stops all tweens and sets the scale to zero. Because PlayIn rechecks _throb after its wait,
 * calling PlayOut during that wait keeps the throb from starting.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TapToContinueLoading : MonoBehaviour{
	public float scale;
	private Vector3 _scale;
	private Vector3 _originalScale;
	private float _speed;
	private bool _throb;
	
	public TapToContinueLoading(){
		scale = 0.62f;
		_originalScale = new Vector3(1, 1, 1);
		_speed = 0.4f;
	}
	
	public virtual IEnumerator Throb(){
		// Built here, after a scale set in the Inspector is loaded.
		_scale = new Vector3(scale, scale, scale);
		iTween.ScaleTo(gameObject, new Hashtable{ {"scale", _scale}, {"time", _speed}, {"loopType", iTween.LoopType.pingPong}, {"easeType", "easeInOutQuad"} });
		yield break;
	}
	
	public virtual IEnumerator PlayIn(){
		_throb = true;
		gameObject.transform.localScale = _originalScale;
		
		yield return new WaitForSeconds(animation.clip.length+1);
		
		if(_throb) StartCoroutine(Throb());
	}
	
	public virtual void PlayOut(){
		_throb = false; 
		iTween.Stop(gameObject); 
		gameObject.transform.localScale = new Vector3(0, 0, 0);
	}
	
	public virtual void Main(){}
}
