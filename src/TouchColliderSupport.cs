/*
 * Each frame with a touch, casts a ray from this object's camera through the first touch. When the
 * touch begins it sends OnTouchDown, and when it ends it sends OnTouchUp, to the first collider
 * hit in layer; ScrollerButton reacts to the second.
 */
using UnityEngine;

[System.Serializable]
public class TouchColliderSupport : MonoBehaviour {
	public LayerMask layer;
	public bool debugPosition;

	private Ray _ray;

	private string _touchDownEvent = "OnTouchDown";
	private string _touchUpEvent = "OnTouchUp";
	
	public virtual void Update () {
		if (Input.touchCount > 0) {
			var touch = Input.touches[0];

			_ray = camera.ScreenPointToRay(touch.position);
            Debug.Log("TOUCH RAY " + _ray);
			
			// Moved, stationary and cancelled phases send nothing, and objects without the handler
			// are skipped quietly.
			if (touch.phase == TouchPhase.Began) _sendTouchEvent(_touchDownEvent);
			else if (touch.phase == TouchPhase.Ended) _sendTouchEvent(_touchUpEvent);
		}
	}
	
	private void _sendTouchEvent (string @event) {
		var hit = new RaycastHit();
		if(Physics.Raycast(_ray,out hit,Mathf.Infinity, layer)) {
			hit.transform.gameObject.SendMessage(@event, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	public virtual void OnDrawGizmos () {
		if (debugPosition == true) {
			Gizmos.color = Color.red;
			
			Gizmos.DrawRay(_ray.origin, _ray.direction * Mathf.Infinity);
		}
	}
}
