/*
 * Gives the listed materials consecutive render queue values from startIndex in array order, so
 * three materials get 3000, 3001 and 3002 by default.
 */
using UnityEngine;

[System.Serializable]
public class RenderQueueManager : MonoBehaviour {
	public int startIndex;
	public Material[] materials;
	
	public RenderQueueManager () {
		this.startIndex  = 3000;
	}
	
	public virtual void Start () {
		var index = startIndex;
		foreach (var material in materials) {
			material.renderQueue = index;
			index++;
		}
	}
}
