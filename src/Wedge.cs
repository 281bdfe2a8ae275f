/*
 * Component with one public float, toAngle, which defaults to 360.
 */
using UnityEngine;

[System.Serializable]
public class Wedge : MonoBehaviour {
	public float toAngle = 360f;
}
