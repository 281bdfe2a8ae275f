using UnityEngine;

// A rectangle of size (XZ plane) centred at offset, drawn as a centre panel framed by a border of width
// border; the mesh spans the whole rectangle so the renderer's bounds follow size and offset.
[System.Serializable]
public class BorderedQuad : MonoBehaviour {
	private Vector2 _size = Vector2.one;
	private Vector2 _offset = Vector2.zero;
	public float border = 0.25f;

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

	public virtual void Build(){
		MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
		if(!filter) filter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
		if(!GetComponent(typeof(Renderer))) gameObject.AddComponent(typeof(MeshRenderer));
		float b = Mathf.Min(border, Mathf.Min(Mathf.Abs(_size.x), Mathf.Abs(_size.y)) / 2);
		float[] xs = { _offset.x - _size.x / 2, _offset.x - _size.x / 2 + b, _offset.x + _size.x / 2 - b, _offset.x + _size.x / 2 };
		float[] zs = { _offset.y - _size.y / 2, _offset.y - _size.y / 2 + b, _offset.y + _size.y / 2 - b, _offset.y + _size.y / 2 };
		float[] us = { 0, 0.25f, 0.75f, 1 };
		Vector3[] vertices = new Vector3[16];
		Vector2[] uv = new Vector2[16];
		for(int j = 0; j < 4; j++){
			for(int i = 0; i < 4; i++){
				vertices[j * 4 + i] = new Vector3(xs[i], 0, zs[j]);
				uv[j * 4 + i] = new Vector2(us[i], us[j]);
			}
		}
		int[] triangles = new int[54];
		int t = 0;
		for(int j = 0; j < 3; j++){
			for(int i = 0; i < 3; i++){
				int a = j * 4 + i;
				triangles[t++] = a; triangles[t++] = a + 4; triangles[t++] = a + 5;
				triangles[t++] = a; triangles[t++] = a + 5; triangles[t++] = a + 1;
			}
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		filter.mesh = mesh;
	}
}
