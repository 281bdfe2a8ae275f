// Stand-in for the game engine: the base of every engine object, with destruction and copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public string name
		{
			get => this is Component c ? c.gameObject._name : _name;
			set { if (this is Component c) c.gameObject._name = value; else _name = value; }
		}

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static implicit operator bool(Object o) => !Dead(o);

		// Two live references compare by identity; a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null)) return Dead(b);
			if (ReferenceEquals(b, null)) return Dead(a);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

		public static void Destroy(Object o)
		{
			if (!Dead(o)) Engine.destroyQueue.Add(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public static Object Instantiate(Object original) => Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, (Vector3?)position, rotation);

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copies = new List<(Component, Component)>();
			GameObject root = CopyTree(source, map, copies);
			foreach (var (from, to) in copies) CopyFields(from, to, map, typeof(Component));
			foreach (var (_, to) in copies) to.AfterCopy();
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			var behaviours = new List<MonoBehaviour>();
			foreach (var (_, to) in copies) if (to is MonoBehaviour b) behaviours.Add(b);
			Engine.Sync(behaviours);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> copies)
		{
			var go = new GameObject(source._name);
			map[source] = go;
			go.activeSelf = source.activeSelf;
			go.layer = source.layer;
			Transform t = go.transform, st = source.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				copies.Add((c, copy));
			}
			foreach (Transform child in st.children)
			{
				if (child.gameObject.destroyed) continue;
				GameObject cc = CopyTree(child.gameObject, map, copies);
				cc.transform.parentRaw = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, Type stop)
		{
			for (Type t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Copy(f.GetValue(from), map, f.IsPublic && !f.IsNotSerialized, out object v)) f.SetValue(to, v);
		}

		// Values and engine objects are copied (references into the copied tree go to the copies), arrays
		// and lists are copied element by element, plain serializable data in public fields by value; other
		// references are shared from public fields and left as constructed in the rest.
		static bool Copy(object v, Dictionary<object, object> map, bool serialized, out object result)
		{
			result = v;
			// Value-type and string fields are copied even when private or marked NonSerialized.
			// Unity's Instantiate copies only serialized fields and leaves the rest as the
			// constructor set them.
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (map.TryGetValue(v, out result)) return true;
			result = v;
			if (v is Object) return true;
			Type type = v.GetType();
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				map[v] = result = copy;
				if (!type.GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++)
						if (Copy(a.GetValue(i), map, serialized, out object e)) copy.SetValue(e, i);
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				map[v] = result = list;
				foreach (object e in (IList)v) list.Add(Copy(e, map, serialized, out object c) ? c : e);
				return true;
			}
			if (!serialized) return false;
			// Only serializable classes in the global namespace are copied by value here. Unity
			// also copies Serializable classes declared inside a namespace, which this stub shares
			// by reference instead.
			if (type.IsSerializable && type.Namespace == null && !(v is IEnumerable) && !(v is Delegate))
			{
				object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				map[v] = result = copy;
				CopyFields(v, copy, map, typeof(object));
			}
			return true;
		}
	}
}
