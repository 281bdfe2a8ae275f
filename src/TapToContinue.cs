/*
 * Shows a continue prompt whose wording follows the platform, plays its in animation, then pulses
 * its scale with iTween until PlayOut hides it by scaling it to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]

[RequireComponent(typeof(Animation))]
public class TapToContinue : MonoBehaviour, IPlatformSpecific {
	public string inName = "tapToContinueIn";
	public string outName = "tapToContinueOut";
	public float scale = 0.62f;
	private Vector3 _scale;
	private Vector3 _originalScale = new Vector3(1f,1f,1f);
	private float _speed = 0.4f;
	private bool _throb = false;
	
	public void Start() {
		PlatformManager.instance.AddSpecific(this);
	}
	
	public void OnPlatformChanged(Platform platform) {
		var textMesh = GetComponent(typeof(TextMesh)) as TextMesh;
		switch (platform) {
			case Platform.IPAD:
				textMesh.text = "TAP TO CONTINUE";
				break;
			default:
				// Every platform other than IPAD gets the click wording.
				textMesh.text = "CLICK TO CONTINUE";
				break;	
		}
	}
	
	public IEnumerator Throb() {
		// Built here, after a scale set in the Inspector is loaded.
		_scale = new Vector3(scale,scale,scale);
		Hashtable args = new Hashtable();
		args.Add("scale", _scale);
		args.Add("time", _speed);
		args.Add("loopType", iTween.LoopType.pingPong);
		args.Add("easeType", "easeInOutQuad");
		iTween.ScaleTo(gameObject, args);
		
		yield break;
	}
	
	public IEnumerator PlayIn() {
		_throb = true;	
		gameObject.transform.localScale = _originalScale;
		animation.Play(inName);
		// The wait uses the default clip's length plus one second, and _throb is checked again
		// afterwards because PlayOut may have run during the wait, and the pulse must not restart
		// then.
		yield return new WaitForSeconds(animation.clip.length + 1);
		if (_throb) {
			StartCoroutine(Throb());
		}
	}
	
	public void PlayOut() {
		_throb = false;	
		// The pulsing tween is stopped before the scale is zeroed, or its loop would keep
		// overwriting it.
		iTween.Stop(gameObject);
		gameObject.transform.localScale = new Vector3(0f,0f,0f);

	}
}
