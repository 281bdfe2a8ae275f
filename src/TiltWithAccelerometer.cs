/*
 * Rolls the object with the device tilt, smoothing the accelerometer with a low-pass filter on
 * each Update.
 */
using UnityEngine;

[System.Serializable]
public class TiltWithAccelerometer : MonoBehaviour {

	private float range;

	private float AccelerometerUpdateInterval;
	private float LowPassKernelWidthInSeconds;
	private float LowPassFilterFactor;
	private Vector3 lowPassValue;
	
	public TiltWithAccelerometer () {
		this.range         = 14.0f;
		

		this.AccelerometerUpdateInterval  = 1.0f / 60.0f;
		this.LowPassKernelWidthInSeconds  = 0.5f;
		// (1/60)/0.5 gives 1/30, so each Update call moves the filtered value a thirtieth of the
		// way to the raw reading.
		this.LowPassFilterFactor          = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
        this.lowPassValue                 = Vector3.zero;
	}

	private Transform _transform;

	public virtual void Awake () {
		_transform = transform;
	}

	public virtual void Start () {
		// Seeds the filter with the current reading so it does not ramp up from zero.
		lowPassValue = Input.acceleration;
	}

	public virtual Vector3 LowPassFilterAccelerometer () {
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}
       
	public virtual void Update () {
		float targetZ = (range * Mathf.PI / 180.0f) / 2; //Supported Angle
		
		Vector3 normalized_acceleration = LowPassFilterAccelerometer();
		
		// 14 degrees halved is about 0.122 radians; a y reading of -1 gives z of about 0.122,
		// written straight into the quaternion's z component.
		float z = targetZ * -normalized_acceleration.y;

		Quaternion rotation = _transform.rotation;
		rotation.z = z;
		_transform.rotation = rotation;
	}
}
