// Stand-in for the game engine: the frame loop, lifecycle messages, SendMessage, mouse hover and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly List<(string, AsyncOperation)> asyncLoads = new List<(string, AsyncOperation)>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), (MethodInfo, Type)[]> methods = new Dictionary<(Type, string), (MethodInfo, Type)[]>();
		static int setupDepth;
		static GameObject hovered;

		// --- lifecycle ---

		// Brings the behaviours' Awake/OnEnable/OnDisable state in line with their object; inside a scene
		// setup, Awake and OnEnable wait until the setup returns.
		internal static void Sync(List<MonoBehaviour> list)
		{
			foreach (MonoBehaviour b in list)
				if (b.enabledCalled && !b.Running) { b.enabledCalled = false; Message(b, "OnDisable"); }
			if (setupDepth > 0) { pending.AddRange(list); return; }
			foreach (MonoBehaviour b in list)
				if (!b.awoken && !b.destroyed && b.gameObject.IsLive && b.gameObject.activeInHierarchy) { b.awoken = true; Message(b, "Awake"); }
			foreach (MonoBehaviour b in list)
				if (b.awoken && !b.enabledCalled && b.Running) { b.enabledCalled = true; Message(b, "OnEnable"); }
		}

		internal static void Refresh(GameObject go)
		{
			var list = new List<MonoBehaviour>();
			foreach (Transform t in go.transform.Subtree())
				foreach (Component c in t.gameObject.components)
					if (c is MonoBehaviour b && !b.destroyed)
					{
						list.Add(b);
						if (!t.gameObject.activeInHierarchy) StopCoroutines(k => ReferenceEquals(k.owner, b));
					}
			Sync(list);
		}

		internal static void RunSetup(Action setup)
		{
			setupDepth++;
			try { setup(); }
			finally
			{
				if (--setupDepth == 0)
				{
					var list = new List<MonoBehaviour>(pending);
					pending.Clear();
					Sync(list);
				}
			}
		}

		internal static void LoadScene(string name, bool additive)
		{
			if (!scenes.TryGetValue(name, out Action setup))
			{
				// This is a plain log line here, while Unity reports a level it cannot load as an
				// error.
				Debug.Log("Level '" + name + "' couldn't be loaded because it is not registered.");
				return;
			}
			// The old objects go and the new setup runs inside this call, while Unity's LoadLevel
			// finishes only in the next frame.
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parentRaw == null && !go.keep && go.IsLive) DestroyNow(go);
				Compact();
			}
			RunSetup(setup);
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation();
			asyncLoads.Add((name, op));
			return op;
		}

		internal static void Step()
		{
			Time.Advance();
			Input.Advance();
			Hover();
			// Each queued load runs whole in the next Step, before Start and Update, while a Unity
			// async load may take several frames.
			foreach (var (name, op) in asyncLoads.ToArray())
			{
				asyncLoads.RemoveAt(0);
				try { LoadScene(name, true); }
				catch (Exception e) { LogException(e); }
				op.isDone = true;
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && b.Running) { b.started = true; Message(b, "Start"); }
			Each("Update");
			RunCoroutines();
			Each("LateUpdate");
			Each("OnGUI");
			ProcessDestroys();
		}

		// The collider under the pointer, seen by the highest camera that hits one, hears the pointer come and go.
		static void Hover()
		{
			GameObject over = null;
			foreach (Camera cam in Headless.Host.Cameras())
				if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity, cam.cullingMask)) { over = hit.collider.gameObject; break; }
			if (over == hovered) return;
			if (hovered) Send(hovered, "OnMouseExit", null, SendMessageOptions.DontRequireReceiver, false);
			hovered = over;
			if (over) Send(over, "OnMouseEnter", null, SendMessageOptions.DontRequireReceiver, false);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.Running) Message(b, message);
		}

		internal static void SendAll(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.awoken && b.Running) Message(b, message);
		}

		internal static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Compact();
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var dying = new List<MonoBehaviour>();
			if (o is GameObject go)
			{
				List<Transform> tree = go.transform.Subtree();
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.components)
						if (c is MonoBehaviour b && !b.destroyed) dying.Add(b);
				Kill(dying);
				go.transform.parentRaw?.children.Remove(go.transform);
				go.transform.parentRaw = null;
				foreach (Transform t in tree)
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
				}
			}
			else if (o is Component c)
			{
				// Silently ignored here, while Unity also refuses but logs an error.
				if (c is Transform) return;
				if (c is MonoBehaviour b) { dying.Add(b); Kill(dying); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Kill(List<MonoBehaviour> dying)
		{
			foreach (MonoBehaviour b in dying)
				if (b.enabledCalled) { b.enabledCalled = false; Message(b, "OnDisable"); }
			foreach (MonoBehaviour b in dying)
				if (b.awoken) Message(b, "OnDestroy");
			var set = new HashSet<MonoBehaviour>(dying);
			StopCoroutines(k => set.Contains(k.owner));
		}

		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			pending.Clear();
			asyncLoads.Clear();
			setupDepth = 0;
		}

		// --- messages ---

		// Methods of that name with at most one parameter (p is its type, or null), most derived first.
		static (MethodInfo m, Type p)[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			var list = new List<(MethodInfo, Type)>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != name || m.IsGenericMethodDefinition || ps.Length > 1) continue;
					Type p = ps.Length == 1 ? ps[0].ParameterType : null;
					if (!list.Exists(k => k.Item2 == p)) list.Add((m, p));
				}
			return methods[(type, name)] = list.ToArray();
		}

		// The method a message with this value goes to: an exact fit, then a converted number, then one
		// without a parameter; a null value prefers no parameter, then any reference parameter.
		internal static (MethodInfo, object[]) Pick(Type type, string name, object value)
		{
			var ms = Methods(type, name);
			if (value != null)
			{
				foreach (var (m, p) in ms)
					if (p != null && p.IsInstanceOfType(value)) return (m, new[] { value });
				foreach (var (m, p) in ms)
					if (p != null && Convert(value, p, out object v)) return (m, new[] { v });
			}
			foreach (var (m, p) in ms)
				if (p == null) return (m, null);
			if (value == null)
				foreach (var (m, p) in ms)
					if (!p.IsValueType || Nullable.GetUnderlyingType(p) != null) return (m, new object[] { null });
			return (null, null);
		}

		static bool Convert(object value, Type type, out object result)
		{
			result = null;
			if (!(value is IConvertible) || value is string) return false;
			try
			{
				if (type.IsEnum) result = Enum.ToObject(type, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
				else if (type.IsPrimitive) result = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				return result != null;
			}
			catch (Exception) { return false; }
		}

		static void Message(MonoBehaviour b, string name)
		{
			foreach (var (m, p) in Methods(b.GetType(), name))
				if (p == null)
				{
					if (Call(b, m, null) is IEnumerator e) StartCoroutine(b, e, null);
					return;
				}
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e)
		{
			Headless.Host.Out.WriteLine(e.GetType().Name + ": " + e.Message);
			string stack = e.StackTrace;
			// Only the first stack line is written, while Unity's log keeps the whole trace.
			if (stack != null) Headless.Host.Out.WriteLine("  " + stack.Split('\n')[0].Trim());
		}

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options, bool broadcast)
		{
			bool received = false;
			List<Transform> targets = broadcast ? go.transform.Subtree() : new List<Transform> { go.transform };
			foreach (Transform t in targets)
			{
				if (t != go.transform && !t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToArray())
				{
					if (!(c is MonoBehaviour b) || b.destroyed) continue;
					var (m, args) = Pick(b.GetType(), name, value);
					if (m == null) continue;
					received = true;
					if (Call(b, m, args) is IEnumerator e) StartCoroutine(b, e, null);
				}
			}
			// This is a plain log line here, while Unity reports a missing receiver as an error.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + name + " has no receiver!");
		}

		// --- coroutines ---

		internal static Coroutine Finished() => new Coroutine { done = true };

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return Finished();
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return Finished();
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		// Runs one segment and sets up what it waits for.
		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (c.done) return;
			if (!more) { Finish(c); return; }
			object y = c.routine.Current;
			c.frame = Time.frameCount;
			c.until = -1;
			c.waitOp = null;
			c.waitFor = null;
			if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
			else if (y is AsyncOperation op) c.waitOp = op;
			else if (y is Coroutine || y is IEnumerator)
			{
				Coroutine k = y as Coroutine ?? StartCoroutine(c.owner, (IEnumerator)y, null);
				if (!k.done) { c.waitFor = k; k.waiters.Add(c); }
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			foreach (Coroutine w in c.waiters.ToArray())
				if (!w.done && w.waitFor == c)
				{
					w.waitFor = null;
					if (!w.owner.destroyed && w.owner.gameObject.activeInHierarchy) Advance(w);
				}
		}

		// Stopped coroutines end; whatever waited on them goes on at the next frame.
		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			List<Coroutine> stop = coroutines.FindAll(which);
			if (stop.Count == 0) return;
			foreach (Coroutine c in stop) c.done = true;
			coroutines.RemoveAll(c => c.done);
			foreach (Coroutine c in stop)
				foreach (Coroutine w in c.waiters)
					if (w.waitFor == c) { w.waitFor = null; w.frame = Time.frameCount; }
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { StopCoroutines(k => k == c); continue; }
				if (c.waitFor != null || c.frame >= Time.frameCount) continue;
				if (c.waitOp != null && !c.waitOp.isDone) continue;
				if (c.until >= 0 && Time.now < c.until - 1e-9) continue;
				Advance(c);
			}
		}
	}
}
