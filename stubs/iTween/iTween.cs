// Stand-in for the iTween tweening plug-in (with the project's PARAM_LIST keys): each tween is an iTween component on its GameObject, advanced in Update.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeInCubic, easeOutCubic, easeInQuint, easeInOutSine, easeInBack, easeOutBack, easeOutBounce, easeOutExpo }

	/// <summary>
	/// Real iTween also has loop, which restarts from the beginning; here only none and pingPong
	/// exist, and any other looptype value in the arguments counts as none.
	/// </summary>
	public enum LoopType { none, pingPong }

	// The project's names for the Hash keys.
	public static class PARAM_LIST
	{
		public const string X = "x";
		public const string Y = "y";
		public const string TIME = "time";
		public const string DELAY = "delay";
		public const string EASE_TYPE = "easetype";
		public const string LOOP_TYPE = "looptype";
		public const string IS_LOCAL = "islocal";
		public const string COLOR = "color";
	}

	private string method;	// moveto, movefrom, scaleto, rotateto, rotateadd, valueto, colorto, shakeposition
	private string type;	// what Stop(target, type) names: move, scale, rotate, value, color, shake
	private Hashtable args;
	private float time;
	private float delay;
	private EaseType easeType;
	private LoopType loopType;
	private bool isLocal;
	private bool started;
	private bool stopped;
	private bool reverse;
	private float elapsed;
	private Vector3 from;
	private Vector3 to;
	private bool toFixed;
	private object valueFrom;
	private object valueTo;
	private tk2dSprite[] sprites;
	private Renderer[] renderers;
	private Color[] colorsFrom;
	private Color colorTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto", "move"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "movefrom", "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto", "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotateto", "rotate"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotateadd", "rotate"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "valueto", "value"); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "colorto", "color"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shakeposition", "shake"); }

	// Stops every tween on the target.
	public static void Stop(GameObject target)
	{
		Stop(target, null);
	}

	// Stops the tweens of one kind ("move", "scale", "rotate", "value", "color", "shake") on the target.
	public static void Stop(GameObject target, string type)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>())
			if (type == null || string.Equals(tween.type, type, StringComparison.OrdinalIgnoreCase)) tween.Kill();
	}

	private static void Launch(GameObject target, Hashtable args, string method, string type)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.type = type;
		tween.args = new Hashtable();
		foreach (DictionaryEntry entry in args) tween.args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		tween.time = tween.Number("time", 1f);
		tween.delay = tween.Number("delay", 0f);
		// Real iTween also accepts easetype and looptype as strings naming the member; here only
		// enum values are read, and a string falls back to easeOutExpo or none.
		tween.easeType = tween.args["easetype"] is EaseType ease ? ease : EaseType.easeOutExpo;
		tween.loopType = tween.args["looptype"] is LoopType loop ? loop : LoopType.none;
		tween.isLocal = tween.args["islocal"] is bool local && local;
		if (method == "valueto")
		{
			tween.valueFrom = tween.args["from"];
			tween.valueTo = tween.args["to"];
		}
		if (method == "movefrom")
		{
			// The object jumps to the given place at once and moves back to where it was.
			tween.to = tween.Get();
			tween.Set(tween.Given(tween.to));
			tween.toFixed = true;
		}
	}

	private float Number(string key, float fallback)
	{
		return args[key] == null ? fallback : Convert.ToSingle(args[key]);
	}

	// v with the axes the arguments name replaced.
	private Vector3 Given(Vector3 v)
	{
		if (args["x"] != null) v.x = Number("x", 0f);
		if (args["y"] != null) v.y = Number("y", 0f);
		if (args["z"] != null) v.z = Number("z", 0f);
		return v;
	}

	private Vector3 Get()
	{
		switch (type)
		{
		case "scale": return transform.localScale;
		case "rotate": return isLocal ? transform.localEulerAngles : transform.eulerAngles;
		default: return isLocal ? transform.localPosition : transform.position;
		}
	}

	private void Set(Vector3 v)
	{
		switch (type)
		{
		case "scale": transform.localScale = v; break;
		case "rotate": if (isLocal) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
		default: if (isLocal) transform.localPosition = v; else transform.position = v; break;
		}
	}

	private void Kill()
	{
		stopped = true;
		Destroy(this);
	}

	private void Update()
	{
		if (stopped) return;
		float dt = Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0f) return;
			Begin();
		}
		elapsed += dt;
		float percent = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		float eased = Ease(reverse ? 1f - percent : percent);
		Apply(eased);
		Call("onupdate", method == "valueto" ? Value(eased) : null);
		if (stopped || percent < 1f) return;
		if (loopType == LoopType.none)
		{
			Kill();
			// Real iTween hands args["oncompleteparams"] to this callback; this stub always passes
			// null, which ConvertTo turns into null or a zeroed value for a one-parameter method.
			Call("oncomplete", null);
			return;
		}
		if (loopType == LoopType.pingPong) reverse = !reverse;
		elapsed = 0f;
	}

	// Takes the start values when the delay is over; a newer tween of the same kind replaces an older one.
	private void Begin()
	{
		started = true;
		if (type != "value")
			foreach (iTween other in GetComponents<iTween>())
				if (other != this && other.started && !other.stopped && other.type == type) other.Kill();
		switch (type)
		{
		case "value":
			break;
		case "color":
			sprites = GetComponentsInChildren<tk2dSprite>();
			renderers = GetComponentsInChildren<Renderer>();
			colorsFrom = new Color[sprites.Length + renderers.Length];
			for (int i = 0; i < sprites.Length; i++) colorsFrom[i] = sprites[i].color;
			for (int i = 0; i < renderers.Length; i++) colorsFrom[sprites.Length + i] = renderers[i].material.color;
			Color c = colorsFrom.Length > 0 ? colorsFrom[0] : Color.white;
			// Real iTween's ColorTo also takes separate r, g, b and a keys; this reads only color,
			// and without it every color eases toward the first one found, so a single sprite or
			// renderer does not change.
			if (args["color"] is Color given) c = given;
			colorTo = c;
			break;
		case "shake":
			from = Get();
			to = args["amount"] is Vector3 amount ? amount : Given(Vector3.zero);
			break;
		default:
			from = Get();
			if (!toFixed) to = method == "rotateadd" ? from + Given(Vector3.zero) : Given(from);
			break;
		}
	}

	private void Apply(float t)
	{
		switch (type)
		{
		case "value":
			break;
		case "color":
			for (int i = 0; i < sprites.Length; i++) sprites[i].color = colorsFrom[i] + (colorTo - colorsFrom[i]) * t;
			for (int i = 0; i < renderers.Length; i++)
				renderers[i].material.color = colorsFrom[sprites.Length + i] + (colorTo - colorsFrom[sprites.Length + i]) * t;
			break;
		case "shake":
			// Shakes within the amount, less and less, and ends where it started.
			float fade = 1f - Mathf.Clamp01(elapsed / Mathf.Max(time, 1e-6f));
			Set(from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * fade);
			break;
		default:
			Set(from + (to - from) * t);
			break;
		}
	}

	// ValueTo's value at t, as a float.
	private object Value(float t)
	{
		// Real iTween's ValueTo also tweens Vector2, Vector3, Color and Rect; here both ends go
		// through Convert.ToSingle, which throws InvalidCastException for those types.
		float a = Convert.ToSingle(valueFrom);
		return a + (Convert.ToSingle(valueTo) - a) * t;
	}

	// Calls the method named by args[key] on the components of args[key + "target"] (or this object),
	// private ones too, with the value converted to the type the method takes.
	private void Call(string key, object value)
	{
		string name = args[key] as string;
		if (string.IsNullOrEmpty(name)) return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo found = null;
			for (Type t = behaviour.GetType(); t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			if (found == null) continue;
			ParameterInfo[] ps = found.GetParameters();
			try
			{
				found.Invoke(behaviour, ps.Length == 0 ? null : new object[] { ConvertTo(value, ps[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	private static object ConvertTo(object value, Type type)
	{
		if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
		if (type.IsInstanceOfType(value)) return value;
		return Convert.ChangeType(value, type);
	}

	private float Ease(float t)
	{
		const float s = 1.70158f;
		switch (easeType)
		{
		case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
		case EaseType.easeInQuint: return t * t * t * t * t;
		case EaseType.easeInOutSine: return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
		case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
		case EaseType.easeOutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
		case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeOutBounce:
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		default: return t;
		}
	}
}
