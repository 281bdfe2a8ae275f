// Stand-in for the tween library: each tween is a component on its target, advanced by game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, easeOutCirc, easeOutElastic, easeOutBounce }

	public enum LoopType { none, pingPong }

	private string _type;     // value, move, scale, color, shake
	private Hashtable _args;
	private float _time, _delay;
	private double _clock;
	private EaseType _ease;
	private LoopType _loop;
	private bool _started, _reverse, _dead;
	private object _from, _to;
	private Renderer[] _renderers;
	private float[] _alphas;

	// ---- static API ----

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		// Unlike the library, which logs an error and returns null when it gets an odd number of
		// arguments, this stub silently drops the last unpaired key.
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value");
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "color");
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "shake");
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents(typeof(iTween)))
			tween.Kill();
	}

	// The library matches this string against tween types, which none of the callers' strings are.
	public static void Stop(GameObject target, string type)
	{
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in target.GetComponents(typeof(iTween)))
			if (name.Equals(tween._args["name"]))
				tween.Kill();
	}

	private static void Launch(GameObject target, Hashtable args, string type)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int || v is double || v is long)
				v = Convert.ToSingle(v);
			clean[((string)e.Key).ToLowerInvariant()] = v;
		}
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween._type = type;
		tween._args = clean;
		// The duration comes only from time, defaulting to one second; the library's speed
		// argument, which it uses in place of time, is ignored here.
		tween._time = clean.Contains("time") ? (float)clean["time"] : 1f;
		tween._delay = clean.Contains("delay") ? (float)clean["delay"] : 0f;
		tween._ease = Parse(clean["easetype"], EaseType.easeOutExpo);
		tween._loop = Parse(clean["looptype"], LoopType.none);
	}

	private static T Parse<T>(object value, T fallback) where T : struct
	{
		if (value is T)
			return (T)value;
		T parsed;
		return value is string && Enum.TryParse((string)value, true, out parsed) ? parsed : fallback;
	}

	// ---- the running tween ----

	public virtual void Update()
	{
		if (_dead)
			return;
		// Game time is always used; the library's ignoretimescale argument has no effect in this
		// stub, so a paused time scale stops every tween.
		_clock += Time.deltaTime;
		if (_clock < _delay)
			return;
		if (!_started)
			Begin();
		float t = _time <= 0f ? 1f : (float)Math.Clamp((_clock - _delay) / _time, 0.0, 1.0);
		Apply(_reverse ? 1f - t : t);
		if (t < 1f)
			return;
		if (_loop == LoopType.none)
		{
			Dispose();
			Fire("oncomplete", _args["oncompleteparams"]);
			return;
		}
		_reverse = !_reverse; // ping-pong
		_clock = _delay;
	}

	private void Begin()
	{
		_started = true;
		// A newer move/scale/fade replaces an older running one of the same kind on this object.
		if (_type != "value")
			foreach (iTween other in gameObject.GetComponents(typeof(iTween)))
				if (other != this && other._started && !other._dead && other._type == _type)
					other.Kill();
		switch (_type)
		{
			case "value":
				_from = _args["from"];
				_to = _args["to"];
				break;
			case "move":
			case "shake":
				_from = transform.position;
				_to = _args[_type == "move" ? "position" : "amount"];
				break;
			case "scale":
				_from = transform.localScale;
				_to = _args["scale"];
				break;
			case "color":
				_to = _args.Contains("alpha") ? _args["alpha"] : _args["amount"];
				Component[] found = GetComponentsInChildren(typeof(Renderer));
				_renderers = new Renderer[found.Length];
				_alphas = new float[found.Length];
				for (int i = 0; i < found.Length; i++)
				{
					_renderers[i] = (Renderer)found[i];
					_alphas[i] = _renderers[i].material.color.a;
				}
				break;
		}
		Fire("onstart", _args["onstartparams"]);
	}

	private void Apply(float p)
	{
		switch (_type)
		{
			case "value":
				Fire("onupdate", Lerp(_from, _to, p));
				return;
			case "move":
				transform.position = (Vector3)Lerp(_from, _to, p);
				break;
			case "scale":
				transform.localScale = (Vector3)Lerp(_from, _to, p);
				break;
			case "color":
				for (int i = 0; i < _renderers.Length; i++)
				{
					if (_renderers[i] == null)
						continue;
					Color c = _renderers[i].material.color;
					c.a = Ease(_alphas[i], (float)_to, p);
					_renderers[i].material.color = c;
				}
				break;
			case "shake":
				// Random offsets within the amount, shrinking to none at the end.
				Vector3 a = (Vector3)_to * (1f - p);
				transform.position = (Vector3)_from + new Vector3(UnityEngine.Random.Range(-a.x, a.x),
					UnityEngine.Random.Range(-a.y, a.y), UnityEngine.Random.Range(-a.z, a.z));
				break;
		}
		Fire("onupdate", _args["onupdateparams"]);
	}

	private object Lerp(object from, object to, float p)
	{
		if (from is Color)
		{
			Color a = (Color)from, b = (Color)to;
			return new Color(Ease(a.r, b.r, p), Ease(a.g, b.g, p), Ease(a.b, b.b, p), Ease(a.a, b.a, p));
		}
		if (from is Vector3)
		{
			Vector3 a = (Vector3)from, b = (Vector3)to;
			return new Vector3(Ease(a.x, b.x, p), Ease(a.y, b.y, p), Ease(a.z, b.z, p));
		}
		if (from is Vector2)
		{
			Vector2 a = (Vector2)from, b = (Vector2)to;
			return new Vector2(Ease(a.x, b.x, p), Ease(a.y, b.y, p));
		}
		return Ease((float)from, (float)to, p);
	}

	private void Fire(string key, object param)
	{
		string method = _args[key] as string;
		if (method == null)
			return;
		GameObject target = (_args[key + "target"] as GameObject) ?? gameObject;
		if (target != null)
			target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}

	private void Dispose()
	{
		_dead = true;
		Destroy(this);
	}

	// Cut short: oncomplete only when the tween asks for it with forceoncomplete.
	private void Kill()
	{
		if (_dead)
			return;
		Dispose();
		if (_loop == LoopType.none && true.Equals(_args["forceoncomplete"]))
			Fire("oncomplete", _args["oncompleteparams"]);
	}

	// Penner's equations with start b, change c and t in [0, 1].
	private float Ease(float b, float end, float t)
	{
		float c = end - b;
		switch (_ease)
		{
			case EaseType.easeInQuad: return c * t * t + b;
			case EaseType.easeOutQuad: return -c * t * (t - 2f) + b;
			case EaseType.easeInOutQuad:
				t *= 2f;
				if (t < 1f) return c / 2f * t * t + b;
				t -= 1f;
				return -c / 2f * (t * (t - 2f) - 1f) + b;
			case EaseType.easeOutExpo: return t == 1f ? b + c : c * (1f - MathF.Pow(2f, -10f * t)) + b;
			case EaseType.easeOutCirc: t -= 1f; return c * MathF.Sqrt(1f - t * t) + b;
			case EaseType.easeOutElastic:
				if (t == 0f || t == 1f) return b + c * t;
				const float period = 0.3f;
				return c * MathF.Pow(2f, -10f * t) * MathF.Sin((t - period / 4f) * (2f * MathF.PI) / period) + c + b;
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) return c * (7.5625f * t * t) + b;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return c * (7.5625f * t * t + 0.75f) + b; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return c * (7.5625f * t * t + 0.9375f) + b; }
				t -= 2.625f / 2.75f;
				return c * (7.5625f * t * t + 0.984375f) + b;
			default: return c * t + b;
		}
	}
}
