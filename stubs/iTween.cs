// Stands in for the iTween tweening library (only what the game's scripts call), written from
// its callers: a tween is a component on its target, stepped in its own Update by Time.deltaTime.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutBack, easeInBounce, easeOutExpo }

	enum Kind { Move, Scale, Color, PunchScale, ShakeRotation }

	static readonly System.Random rng = new System.Random();

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	bool running = true, begun, local;
	Vector3 from, to, amount;
	Quaternion fromRot;
	Color fromColor, toColor;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation); }

	/// <summary>One frame's step of the target's colour toward "color": a full 0-to-1 channel
	/// change takes "time" seconds, so repeated calls reach the colour exactly.</summary>
	public static void ColorUpdate(GameObject target, Hashtable args)
	{
		if (target == null || !args.Contains("color")) return;
		Color c = GetColor(target), t = (Color)args["color"];
		float step = Time.deltaTime / Math.Max(Num(args, "time", 1f), 0.0001f);
		SetColor(target, new Color(Toward(c.r, t.r, step), Toward(c.g, t.g, step),
			Toward(c.b, t.b, step), Toward(c.a, t.a, step)));
	}

	/// <summary>Removes every tween on the object; it stays where the tween left it.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) return;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = Num(args, "time", 1f);
		t.delay = Num(args, "delay", 0f);
		t.local = args.Contains("islocal") && (bool)args["islocal"];
		object e = args["easetype"];
		if (e is EaseType) t.ease = (EaseType)e;
		else if (kind == Kind.PunchScale || kind == Kind.ShakeRotation) t.ease = EaseType.linear;
	}

	void Kill()
	{
		running = false;
		Destroy(this);
	}

	void Update()
	{
		if (!running) return;
		if (delay > 0f) { delay -= Time.deltaTime; if (delay > 0f) return; }
		if (!begun) Begin();
		elapsed += Time.deltaTime;
		if (elapsed < time) { Apply(Ease(ease, elapsed / time), elapsed / time); return; }
		Apply(1f, 1f);
		Kill();
		string msg = args["oncomplete"] as string;
		GameObject receiver = args.Contains("oncompletetarget") ? args["oncompletetarget"] as GameObject : gameObject;
		if (!string.IsNullOrEmpty(msg) && receiver != null) receiver.SendMessage(msg);
	}

	/// <summary>Takes the start and end values once the delay is over; a running tween of the same
	/// kind on this object gives way to this one (a punch or shake hands over its rest value).</summary>
	void Begin()
	{
		begun = true;
		Transform tr = transform;
		from = kind == Kind.Move ? (local ? tr.localPosition : tr.position) : tr.localScale;
		fromRot = tr.localRotation;
		foreach (iTween o in GetComponents<iTween>())
		{
			if (o == this || !o.running || !o.begun || o.kind != kind) continue;
			if (kind == Kind.PunchScale) from = o.from;
			if (kind == Kind.ShakeRotation) fromRot = o.fromRot;
			if (kind == Kind.PunchScale || kind == Kind.ShakeRotation) o.Apply(1f, 1f);
			o.Kill();
		}
		if (kind == Kind.Color) { fromColor = GetColor(gameObject); toColor = (Color)args["color"]; return; }
		if (kind == Kind.PunchScale || kind == Kind.ShakeRotation)
		{
			amount = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
			return;
		}
		string whole = kind == Kind.Move ? "position" : "scale";
		to = args.Contains(whole) ? (Vector3)args[whole]
			: new Vector3(Num(args, "x", from.x), Num(args, "y", from.y), Num(args, "z", from.z));
	}

	/// <summary>Sets the value at eased progress e (p is the raw progress; p = 1 is the end value).</summary>
	void Apply(float e, float p)
	{
		Transform tr = transform;
		switch (kind)
		{
			case Kind.Move:
				Vector3 pos = p >= 1f ? to : from + (to - from) * e;
				if (local) tr.localPosition = pos; else tr.position = pos;
				break;
			case Kind.Scale:
				tr.localScale = p >= 1f ? to : from + (to - from) * e;
				break;
			case Kind.Color:
				SetColor(gameObject, p >= 1f ? toColor : new Color(
					fromColor.r + (toColor.r - fromColor.r) * e, fromColor.g + (toColor.g - fromColor.g) * e,
					fromColor.b + (toColor.b - fromColor.b) * e, fromColor.a + (toColor.a - fromColor.a) * e));
				break;
			case Kind.PunchScale:
				// A decaying wobble: out to nearly the full amount, back past the start, and settling.
				tr.localScale = p >= 1f ? from : from + amount * ((float)Math.Sin(p * Math.PI * 3.0) * (1f - e));
				break;
			case Kind.ShakeRotation:
				float m = 1f - e;
				tr.localRotation = p >= 1f ? fromRot : fromRot * Quaternion.Euler(new Vector3(
					amount.x * m * Rand(), amount.y * m * Rand(), amount.z * m * Rand()));
				break;
		}
	}

	static float Rand() { return (float)(rng.NextDouble() * 2.0 - 1.0); }

	static float Num(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	static float Toward(float a, float b, float step)
	{
		return Math.Abs(b - a) <= step ? b : a + Math.Sign(b - a) * step;
	}

	static Color GetColor(GameObject go)
	{
		SpriteRenderer s = go.GetComponent<SpriteRenderer>();
		if (s != null) return s.color;
		TextMesh t = go.GetComponent<TextMesh>();
		if (t != null) return t.color;
		Renderer r = go.renderer;
		return r != null ? r.material.color : Color.white;
	}

	static void SetColor(GameObject go, Color c)
	{
		SpriteRenderer s = go.GetComponent<SpriteRenderer>();
		if (s != null) { s.color = c; return; }
		TextMesh t = go.GetComponent<TextMesh>();
		if (t != null) { t.color = c; return; }
		Renderer r = go.renderer;
		if (r != null) r.material.color = c;
	}

	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeInBounce: return 1f - OutBounce(1f - t);
			default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
		}
	}

	static float OutBounce(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}
}
