/*
 * Waits one frame, then sizes the attached Quad from the named layout's bounds if that layout
 * exists.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
[ExecuteInEditMode]
[RequireComponent(typeof(Quad))]
public class LayoutSize : MonoBehaviour 
{
	public string layoutName;
	
	public virtual IEnumerator Start ()
	{
		// Delayed start for in editor method to work
		yield return null;
		
		var quad = GetComponent<Quad>();
		
		var layout = Layout.GetLayout (layoutName);
		
		if (layout) 
		{
			var bounds = layout.GetBounds();
			// The bounds' x and z extents become the quad's width and height, each padded by one
			// unit: bounds of 8 by 6 give a 9 by 7 quad.
			quad.size = new Vector2 (bounds.size.x, bounds.size.z) + Vector2.one;
		}
	}
}
