/*
 * Keeps a bar animating its height toward random targets. Each Animate run picks a duration of 0.5
 * to 1.5 seconds and a scale of 0.1 to 1.1 of the Init height, tweens the quad there, then starts
 * the next run while playing. Init must follow Awake, which caches the quad.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;

[Serializable]
[RequireComponent (typeof(Quad))]
public class VisualizerBar : MonoBehaviour {
	public float width = 0;
	public float height = 0;

	private float _time = 1f;
	private float _maxScale = 1f;
	private Quad _quad;
	private float _scale = 0;
	private bool _firstPlay = true;
	private bool _playing;
	
	public virtual void Awake() {
		_quad = (Quad)GetComponent(typeof(Quad));
	}
	
	public virtual void Init(float width, float height) {
		this.width = width;
		this.height = height;
		_quad.size = new Vector2(width, height);
		// The first tween starts from a tenth of full height.
		_scale =  0.1f;
	}
	
	public virtual IEnumerator Animate() {
		if (_firstPlay) {
			_firstPlay = false;
			_playing = true;
		}
		
		var duration = UnityEngine.Random.value*_time + _time*0.5f;
		var targetScale = UnityEngine.Random.value*_maxScale + 0.1f;
		var elapsed = 0f;
		// The <= lets the last frame reach or pass the target, and Lerp clamps t at 1.
		while (elapsed <= duration) {
			var currentScale = Mathf.Lerp(_scale, targetScale, elapsed/duration);
			var barHeight = currentScale * this.height;
			var size = _quad.size;
			size.y = barHeight;
			_quad.size = size;
			
			elapsed += Time.deltaTime;
			yield return null;
		}
		_scale = targetScale;
		// Each run schedules the next one. OnDisable ends the chain after the current run, and
		// OnEnable only sets the flag without starting a new run.
		if (_playing) StartCoroutine(Animate());
	}
	
	public virtual void OnEnable() {
		_playing = true;
	}
	
	public virtual void OnDisable() {
		_playing = false;
	}
	
	public virtual void Main() {
	}
}
