/*
 * Logs the real time since startup when this object awakes.
 */
using UnityEngine;

[System.Serializable]
public class TimeSinceStartup : MonoBehaviour {
	public virtual void Awake () {
		Debug.Log("Time Since Startup: " + Time.realtimeSinceStartup);
	}
}
