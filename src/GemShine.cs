/*
 * Plays a gem's shine by stepping a Quad's UV offset through a seven-frame strip, one pass per
 * start. _animating blocks overlapping starts, and _stops lets a stop cancel a delayed start that
 * is still waiting.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GemShine : MonoBehaviour
{
	public float shineSpeed = 0.12f;
	
	private bool _animating;
	private int _stops;
	private Quad _shineQuad;
	private float _u = 0.0f;
	private float _v = -0.5f;

	public virtual void Awake ()
	{
		_shineQuad = (Quad) gameObject.GetComponent(typeof(Quad));
	}
	
	public virtual void Start ()
	{
		ResetShine();
	}
	
	public virtual IEnumerator StartShine (float delay)
	{
		if (!_animating) {
			_animating = true;
			int stops = _stops;
			yield return new WaitForSeconds(delay);
			// If StopShine ran during the wait, _stops differs from the snapshot and this start is
			// dropped, even if a newer start followed.
			if (_animating && stops == _stops) StartCoroutine(_shine());
		}
	}
	
	public virtual void StartShine ()
	{
		if (!_animating) {
			_animating = true;
			StartCoroutine(_shine());
		}
	}
	
	public virtual void StopShine ()
	{
		_stops++;
		_animating = false;
	}
	
	public virtual void ResetShine ()
	{
		StopShine();
		_shineQuad.uvOffset = new Vector2(0, -0.5f);
	}
	
	private IEnumerator _shine ()
	{
		while (_animating) {
			
			// Seven frames: four at v -0.5 stepping u to 1.0, then three at v 0 stepping to 0.75; u
			// is reset before each run.
			for (var i = 0; i < 7; i ++) {
			
				if (i < 4) _v = -0.5f;
				else _v = 0.0f;
				
				if (i == 0 || i == 4) _u = 0.0f;
				
				_u += 0.25f;
			
				_shineQuad.uvOffset = new Vector2(_u, _v);
				
				yield return new WaitForSeconds(shineSpeed);
			}
			
			// Ends after one pass of 7 × 0.12 s; a stop mid-pass does not cut it short, since the
			// frame loop never checks _animating.
			_animating = false;
		}
	}
}
