/*
 * Eases a background object along z toward a target that UpdateBackground sets from a given
 * position; x and y are never changed.
 */
using UnityEngine;

[System.Serializable]
public class PuzzleSetBackground : MonoBehaviour {
	
	public GameObject backgroundObject;
	public float accel;
	public float zOffset;
	
	private Vector3 _targetPosition;
	
	// default values
	public PuzzleSetBackground()
	{
		accel = 0.3f;
		zOffset = 3;
	}
	
	public virtual void UpdateBackground (Vector3 position)
	{
		// The offset keeps the target zOffset units beyond the position passed in.
		position.z += zOffset;
		_targetPosition = position;
	}
	
	public virtual void Update () 
	{
		var distZ = _targetPosition.z - backgroundObject.transform.position.z;
		// Each frame covers the accel fraction of the remaining gap. With accel 0.3 and a gap of
		// 10 it moves 3, then 2.1, so the easing speed depends on frame rate.
		distZ *= accel;
		var newZ = distZ + backgroundObject.transform.position.z;
		var position = backgroundObject.transform.position;
		position.z = newZ;
		backgroundObject.transform.position = position;
	}
	
}
