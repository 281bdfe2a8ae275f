/*
 * Drags this object along its local z with the first touch and eases it toward a target z. The
 * target is held within an overscroll band and pulled back into the 0..height range. Update turns
 * touch movement into a fraction of height, then moves the transform a fixed share of the way each
 * frame. Touch start and end, and disabling, send ScrollerActive and ScrollerInactive to the
 * reference camera. IsPressPossible lets buttons tell a tap from a drag.
 */
using UnityEngine;

[System.Serializable]
public class Scroller : MonoBehaviour {

	public Camera referenceCamera;
	public float accel = 0.3f;
	public float height;
	public float overscrollHeight;

	public float maxPercentPerScroll = 3f;
	public float acceptablePressRange = 5f;
	
	public bool debug;

	private float _zTo;
	
	private float _startZ;
	
	private float _endZ;

	private float _currentZ;
	
	private float _startPosZ;
	
	private bool _isBeingPressed;
	
	[System.NonSerialized] public static string PRESS_ATTEMPT = "PressAttempt";
	[System.NonSerialized] public static string SCROLLER_ACTIVE = "ScrollerActive";
	[System.NonSerialized] public static string SCROLLER_INACTIVE = "ScrollerInactive";
	
	public virtual void Awake () {
		// The starting z is kept so OnEnable can reset the target; the transform then eases back
		// to it.
		_startPosZ = _currentZ = transform.localPosition.z;
	}
	
	public virtual void OnDisable () {
		_inactive();
	}
	
	public virtual void OnEnable () {
		_currentZ = _startPosZ;
	}
	
	/// <summary>
	/// True when the z travelled since the touch began is within acceptablePressRange;
	/// ScrollerButton fires OnTouch only then.
	/// </summary>
	public virtual bool IsPressPossible () {
		var dist = Mathf.Abs(_startZ - _endZ);
		
		return !(dist > acceptablePressRange);
	}
	
	public virtual void Update () {
		var mousePosition = Input.mousePosition;
		// Projects the pointer into world space at the depth between the camera and this object
		// along y.
		var screenPoint = new Vector3(mousePosition.x, mousePosition.y, referenceCamera.transform.position.y - transform.position.y);
		var pos = referenceCamera.ScreenToWorldPoint(screenPoint);
		
		_zTo = pos.z;

		
		if (Input.touchCount > 0) {
			var touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began) {
				_startZ = _endZ = _zTo;
				_isBeingPressed = true;
				_active();
				} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				_isBeingPressed = false;
				_inactive();
			}
			
			if (_isBeingPressed == true) {
				// Adds the movement since the previous frame; on the touch's first frame _endZ
				// equals _zTo, so nothing moves.
				_currentZ = _updatePositionZ(_calcMovementPercent(_endZ, _zTo));
				_endZ = _zTo;
			}
		}
		
		
		
		var zDiff = (_currentZ - transform.localPosition.z);
		// Moves accel of the remaining distance each frame, so with 0.3 a gap of 10 shrinks to 7.
		zDiff *= accel;
		var dest = transform.localPosition.z + zDiff;
		
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, dest);
		
		if (_currentZ <= height && _currentZ >= 0) {
			
		} else if (_currentZ > height) {
			// Pulls an overscrolled target back by accel of the overshoot each frame: height+10
			// becomes height+7 with accel 0.3.
			_currentZ -= (_currentZ - height) * accel;
		} else if (_currentZ < 0) {
			_currentZ -= (_currentZ - 0) * accel;
		}
	}
	
	private void _active () {
		if (referenceCamera) referenceCamera.SendMessage(SCROLLER_ACTIVE, SendMessageOptions.DontRequireReceiver);
	}
	
	private void _inactive () {
		if (referenceCamera) referenceCamera.SendMessage(SCROLLER_INACTIVE, SendMessageOptions.DontRequireReceiver);
	}
	

	
	private float _calcMovementPercent (float initialPosition, float finalPosition) {
		var startPer = initialPosition/Screen.height;
		var endPer = finalPosition/Screen.height;

		// Pointer z travel is divided by Screen.height and scaled by maxPercentPerScroll; a move
		// from 100 to 110 with height 1000 and factor 3 gives 0.03.
		var openScrollBoxPercent = startPer - endPer;
		var percentFactoring = maxPercentPerScroll * openScrollBoxPercent;
		
		return percentFactoring * -1;
	}
	
	private float _updatePositionZ (float additionalPercent) {
		var addPos = height * additionalPercent;
		var newPos = _currentZ + addPos;
		
		var max = height + overscrollHeight;
		// Clamps the target to at most overscrollHeight beyond either end of 0..height.
		var min = overscrollHeight * -1;
		if (newPos <= max && newPos >= min) {
			
		} else if (newPos >= max) {
			newPos = max;
		} else if (newPos <= min) {
			newPos = min;
		}
		
		return newPos;
	}
	
	public virtual void OnDrawGizmos () {
		Gizmos.color = Color.cyan;
		
		var pos = transform.position;
		pos.z = pos.z - height/2;
		
		Gizmos.DrawWireCube(pos, new Vector3(30, 1, height));
	}
}
