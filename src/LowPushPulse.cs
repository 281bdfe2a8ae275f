/*
 * Each frame, pulses the object's scale with a looping ping-pong between 1 and 1.1 while the
 * sibling PushQueue holds fewer than 4 items. Once the queue grows again, it tweens back to 1.
 * _isScaling makes each coroutine start once per crossing instead of every frame.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class LowPushPulse : MonoBehaviour {
	private     PushQueue _queue;
	private     Vector3 _scale = new Vector3(1.1f,1.1f,1.1f);
	private     Vector3 _originalScale = new Vector3(1f,1f,1f);
	private     float _speed = 0.8f;
	private     float _prevSpeed = 0;
	private     float _increment = 0.85f;
	private     int _prevLength = 0;
	private     bool _isScaling = false;
	
	public virtual void Awake (){
		// A PushQueue must sit on the same GameObject, or Update fails.
		_queue = (PushQueue)GetComponent(typeof(PushQueue));
		
	}
	
	public virtual void Update (){
		if( _queue.length < 4 ) {
			if( !_isScaling ) {
				StartCoroutine (Pulse());
				_isScaling = true;
			}
		} else if( _queue.length > 3 && _isScaling ) {
			StartCoroutine (pulseUp());
			_isScaling = false;
		}
	}
	
	public  virtual  IEnumerator Pulse (){
		iTween.Stop(gameObject);
		// Waits a frame after stopping so the reset and the new tween are not cancelled by the
		// stop.
		yield return null;
		gameObject.transform.localScale = _originalScale;
		iTween.Stop(gameObject);
		yield return null;
		iTween.ScaleTo(gameObject, new Hashtable { {"scale", _scale}, {"time", _speed}, {"loopType", iTween.LoopType.pingPong} });
	}
	
	public  virtual  IEnumerator pulseUp (){
		iTween.Stop(gameObject);
		yield return null;
		iTween.ScaleTo(gameObject, _originalScale, 0.3f);

	}
}
