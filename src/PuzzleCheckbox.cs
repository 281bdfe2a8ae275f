/*
 * When checked, the box is marked checked at once, then its Check child fades from clear to white
 * over 0.2 seconds.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;

[Serializable]
public class PuzzleCheckbox : MonoBehaviour {

	public bool isChecked = false;
	
	private Quad _check;

	private float _fadeTime = 0.2f;
	
	public virtual void Awake() {
		_check = (Quad)transform.Find("Check").gameObject.GetComponent(typeof(Quad));
	}
	
	public virtual IEnumerator Check() {
		isChecked = true;
		var elapsed = 0f;
		var clear = Color.white;
		clear.a = 0f;
		// The last frame may push t past 1, but Lerp clamps it.
		while (elapsed < _fadeTime) {
			yield return null;
			elapsed += Time.deltaTime;
			_check.color = Color.Lerp(clear, Color.white, elapsed/_fadeTime);
		}
	}
}
