using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A named rectangle on the XZ plane at this object's height: the view of hudCamera (looking
/// down -y, top of the screen toward +z) or, without a camera, size centred on this object.
/// LayoutAnchor and LayoutSize look it up by name.
/// </summary>
[ExecuteInEditMode]
[System.Serializable]
public class Layout : MonoBehaviour
{
	public string layoutName;
	public Camera hudCamera;
	public Vector2 size;
	private static Dictionary<string, Layout> _layouts = new Dictionary<string, Layout>();

	public static Layout GetLayout(string name)
	{
		Layout layout;
		_layouts.TryGetValue(name, out layout);
		return layout;
	}

	public virtual void OnEnable()
	{
		_layouts[layoutName] = this;
	}

	public virtual void OnDestroy()
	{
		if (GetLayout(layoutName) == this) _layouts.Remove(layoutName);
	}

	public virtual Bounds GetBounds()
	{
		if (!hudCamera) return new Bounds(transform.position, new Vector3(size.x, 0, size.y));
		var height = hudCamera.orthographicSize * 2;
		var center = hudCamera.transform.position;
		center.y = transform.position.y;
		return new Bounds(center, new Vector3(height * Screen.width / Screen.height, 0, height));
	}

	public virtual Vector3 GetPoint(LayoutPointType point)
	{
		var bounds = GetBounds();
		var column = (int)point % 3 - 1;
		var row = (int)point / 3 - 1;
		return bounds.center + new Vector3(column * bounds.size.x / 2, 0, -row * bounds.size.z / 2);
	}
}
