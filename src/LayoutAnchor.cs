/*
 * Waits one frame, then looks up the named layout and, if it exists, moves this object to the
 * chosen point of that layout.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
[ExecuteInEditMode]
public class LayoutAnchor : MonoBehaviour
{
	public string layoutName;
	public LayoutPointType layoutPoint;
	
	// Runs 1 frame after level is loaded
	public virtual IEnumerator Start ()
	{
		yield return null;
		
		var layout = Layout.GetLayout (layoutName);
		
		if (layout) 
		{
			transform.position = layout.GetPoint (layoutPoint);
		}
	}
}
