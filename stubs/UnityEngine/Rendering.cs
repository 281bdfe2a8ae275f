// Stand-in for the game engine: renderers, meshes, materials and text keep their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material _shared;
		bool _ownsMaterial;

		public Material sharedMaterial
		{
			get => _shared;
			set { _shared = value; _ownsMaterial = false; }
		}

		// The first read makes this renderer's own copy of the shared material.
		public Material material
		{
			get
			{
				if (!_ownsMaterial) { _shared = _shared ? new Material(_shared) : new Material(); _ownsMaterial = true; }
				return _shared;
			}
			set => sharedMaterial = value;
		}

		internal override void AfterCopy() => _ownsMaterial = false;

		// Local bounds: the mesh, else the text, else a 1 x 1 quad in the XZ plane.
		internal Bounds LocalBounds
		{
			get
			{
				var filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				if (filter && filter.sharedMesh) return filter.sharedMesh.bounds;
				var text = (TextMesh)GetComponent(typeof(TextMesh));
				if (text) return text.LocalBounds;
				return new Bounds(Vector3.zero, new Vector3(1, 0, 1));
			}
		}

		public Bounds bounds => Bounds.Around(LocalBounds, transform.TransformPoint);
	}

	public class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Reading mesh hands back the shared mesh itself, so edits reach every filter using it.
		/// Unity makes and keeps this filter's own copy on the first read.
		/// </summary>
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	// The vertices give the bounds; uv and triangles are only kept.
	public sealed class Mesh : Object
	{
		/// <summary>
		/// This is a public array, so changing an element edits the mesh at once. Unity's vertices
		/// getter returns a copy, which has to be assigned back.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv;
		public int[] triangles;

		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0) return new Bounds();
				Vector3 lo = vertices[0], hi = vertices[0];
				foreach (Vector3 v in vertices)
				{
					lo = new Vector3(Mathf.Min(lo.x, v.x), Mathf.Min(lo.y, v.y), Mathf.Min(lo.z, v.z));
					hi = new Vector3(Mathf.Max(hi.x, v.x), Mathf.Max(hi.y, v.y), Mathf.Max(hi.z, v.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// This always returns a new shader carrying the name, even for names that match nothing.
		/// Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
		public Shader shader;
		public int renderQueue = 2000;

		internal Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			_colors = new Dictionary<string, Color>(source._colors);
			_textures = new Dictionary<string, Texture>(source._textures);
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetColor(string property, Color value) => _colors[property] = value;
		public Color GetColor(string property) => _colors.TryGetValue(property, out Color c) ? c : Color.white;
		public void SetTexture(string property, Texture value) => _textures[property] = value;
		public Texture GetTexture(string property) => _textures.TryGetValue(property, out Texture t) ? t : null;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	// Text is laid out in the local XY plane: each line characterSize high, each character half as wide.
	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
		public Font font;
		public TextAnchor anchor = TextAnchor.UpperLeft;

		internal Bounds LocalBounds
		{
			get
			{
				string[] lines = (text ?? "").Split('\n');
				int longest = 0;
				foreach (string l in lines) longest = Mathf.Max(longest, l.TrimEnd('\r').Length);
				float w = longest * characterSize * 0.5f, h = lines.Length * characterSize;
				int column = (int)anchor % 3, row = (int)anchor / 3;
				float x = column == 0 ? w / 2 : column == 1 ? 0 : -w / 2;
				float y = row == 0 ? -h / 2 : row == 1 ? 0 : h / 2;
				return new Bounds(new Vector3(x, y, 0), new Vector3(w, h, 0));
			}
		}
	}
}
