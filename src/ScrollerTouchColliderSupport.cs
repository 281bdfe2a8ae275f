/*
 * When a touch ends, casts a ray from this object's camera through the touch and sends OnTouchDown
 * to the first collider hit in layer. The ScrollerActive and ScrollerInactive messages sent by
 * Scroller switch detection off and on, so no press is fired while a drag is in progress.
 */
using UnityEngine;

[System.Serializable]
public class ScrollerTouchColliderSupport : MonoBehaviour {
	public LayerMask layer;
	public bool debugPosition;

	private Ray _ray;
	
	private bool _shouldDetectPresses;
	
	public ScrollerTouchColliderSupport () {
		_shouldDetectPresses = true;
	}
	
	public virtual void ScrollerActive () {
		_shouldDetectPresses = false;
	}
	
	public virtual void ScrollerInactive () {
		_shouldDetectPresses = true;
	}
	
	public virtual void Update () {
		// Detection stays on until a Scroller reports a drag starting.
		if (_shouldDetectPresses == true) {
			PressAttempt();
		}
	}
	
	public virtual void PressAttempt () {
		if (Input.touchCount > 0) {
			var touch = Input.touches[0];
			if (touch.phase == TouchPhase.Ended) {
				_ray = camera.ScreenPointToRay(touch.position);
				
				_checkTouchDown();
			}
		}
	}
	
	private void _checkTouchDown () {
		var hit = new RaycastHit();
		if(Physics.Raycast(_ray,out hit,Mathf.Infinity, layer)) {
			hit.transform.gameObject.SendMessage("OnTouchDown");
		}
	}
	
	
	public virtual void OnDrawGizmos () {
		if (debugPosition == true) {
			Gizmos.color = Color.red;
			
			Gizmos.DrawRay(_ray.origin, _ray.direction * Mathf.Infinity);
		}
	}
}
