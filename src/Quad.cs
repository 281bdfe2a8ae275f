/*
 * Rebuilds its mesh whenever size, offset or UV offset is set, and Awake builds it once. Build
 * adds a MeshFilter and a renderer if the object lacks them, and the colour passes through the
 * renderer's material.
 */
using UnityEngine;

// A rectangle mesh in the local XZ plane (y = 0): size.x along x, size.y along z, centred at offset.
[System.Serializable]
public class Quad : MonoBehaviour {
	private Vector2 _size = Vector2.one;
	private Vector2 _offset = Vector2.zero;
	private Vector2 _uvOffset = Vector2.zero;

	public virtual void Awake(){
		Build();
	}

	public virtual Vector2 size {
		get { return _size; }
		set { _size = value; Build(); }
	}

	public virtual Vector2 offset {
		get { return _offset; }
		set { _offset = value; Build(); }
	}

	public virtual Vector2 uvOffset {
		get { return _uvOffset; }
		set { _uvOffset = value; Build(); }
	}

	public virtual Color color {
		// In Unity, material gives this renderer its own copy of the material, so a colour change
		// stays on this quad.
		get { return GetRenderer().material.color; }
		set { GetRenderer().material.color = value; }
	}

	public virtual void SetColor(Color c){
		color = c;
	}

	public virtual void SetSize(Vector2 s){
		size = s;
	}

	protected virtual Renderer GetRenderer(){
		Renderer r = (Renderer)GetComponent(typeof(Renderer));
		if(!r) r = (Renderer)gameObject.AddComponent(typeof(MeshRenderer));
		return r;
	}

	// A fresh mesh each time, so copies made by Instantiate never share one.
	public virtual void Build(){
		MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
		if(!filter) filter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
		GetRenderer();
		// With size (2, 1) and offset (1, 0), the corners run from x 0 to 2 and from z -0.5 to
		// 0.5.
		float hx = _size.x / 2, hz = _size.y / 2;
		float x = _offset.x, z = _offset.y;
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[]{
			new Vector3(x - hx, 0, z - hz), new Vector3(x - hx, 0, z + hz),
			new Vector3(x + hx, 0, z + hz), new Vector3(x + hx, 0, z - hz)
		};
		// Each corner takes one corner of a unit UV square shifted by uvOffset, in the same order
		// as the vertices.
		mesh.uv = new Vector2[]{
			_uvOffset, _uvOffset + new Vector2(0, 1), _uvOffset + new Vector2(1, 1), _uvOffset + new Vector2(1, 0)
		};
		mesh.triangles = new int[]{ 0, 1, 2, 0, 2, 3 };
		filter.mesh = mesh;
	}
}
