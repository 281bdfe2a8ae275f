using UnityEngine;

[System.Serializable]
public class Wedge : MonoBehaviour {
	private float _toAngle = 360f;

	public virtual float toAngle {
		get { return _toAngle; }
		set { _toAngle = value; }
	}
}
