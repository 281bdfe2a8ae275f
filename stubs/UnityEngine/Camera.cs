// Stand-in for the game engine: cameras with a plain projection, box colliders and ray casts.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, depth, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic;
		public int cullingMask = -1;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		float HalfHeight(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = HalfHeight(l.z), hw = hh * pixelWidth / pixelHeight;
			return new Vector3(pixelWidth / 2f * (1 + l.x / hw), pixelHeight / 2f * (1 + l.y / hh), l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float hh = HalfHeight(p.z), hw = hh * pixelWidth / pixelHeight;
			var l = new Vector3((p.x / (pixelWidth / 2f) - 1) * hw, (p.y / (pixelHeight / 2f) - 1) * hh, p.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}

		internal bool Sees(Vector3 world, out Vector3 screen)
		{
			screen = WorldToScreenPoint(world);
			return screen.z >= nearClipPlane && screen.z <= farClipPlane
				&& screen.x >= 0 && screen.x <= pixelWidth && screen.y >= 0 && screen.y <= pixelHeight;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);
		public Bounds bounds => Bounds.Around(LocalBox, transform.TransformPoint);
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center, size;

		// A zero size takes the renderer's or the text's bounds, else a unit box.
		internal override Bounds LocalBox
		{
			get
			{
				// A zero size is read again on every query here, while Unity fits a new
				// BoxCollider to its renderer once, when it is added, and a zero size then stays a
				// zero box.
				if (size != Vector3.zero) return new Bounds(center, size);
				Renderer r = renderer;
				if (r) return r.LocalBounds;
				return new Bounds(center, Vector3.one);
			}
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool hit = false;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.IsLive || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					// Only box colliders are tested, while Unity's Raycast also hits colliders of
					// other shapes.
					if (!(c is BoxCollider box) || c.destroyed || !box.enabled) continue;
					if (Enter(ray, box.bounds, out float t) && t <= best)
					{
						best = t;
						hit = true;
						hitInfo = new RaycastHit { collider = box, distance = t, point = ray.GetPoint(t) };
					}
				}
			}
			return hit;
		}

		// Where the ray enters the box (slab test); a ray starting inside does not hit.
		static bool Enter(Ray ray, Bounds b, out float t)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
				if (near > far) return false;
			}
			t = near;
			return near > 0 || IsOutside(o, lo, hi);
		}

		static bool IsOutside(float[] o, float[] lo, float[] hi)
		{
			for (int i = 0; i < 3; i++) if (o[i] < lo[i] || o[i] > hi[i]) return true;
			return false;
		}
	}
}
