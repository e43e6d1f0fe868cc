// Stand-in for iTween (outside tween library): each MoveTo, RotateBy or ScaleTo adds an iTween
// component to the object, stepped by its Update on scaled time and removed when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	const double Epsilon = 1e-5;
	public enum LoopType { none, pingPong = 2 }
	public enum EaseType { easeOutExpo = 1 }
	enum Kind { Move, Rotate, Scale }

	Kind kind;
	Hashtable args;
	float time, delay;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loopType;
	bool isLocal, begun, reversed, finished;
	double passed;
	Vector3 from, end;
	Quaternion startRotation;

	public static Hashtable Hash(params object[] keysAndValues)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2) table[keysAndValues[i]] = keysAndValues[i + 1];
		return table;
	}

	// Keys: position (Vector3 or Transform) or x/y/z, islocal, time, delay, easetype, looptype,
	// oncomplete (a message name) and oncompletetarget (default: the moved object).
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	// Keys: amount (Vector3) or x/y/z, in whole turns about the object's own axes; time etc. as MoveTo.
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	// Keys: scale (Vector3 or Transform) or x/y/z; time etc. as MoveTo.
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		// A new tween replaces a running one of the same kind on the object.
		foreach (iTween other in target.GetComponents<iTween>())
			if (other.kind == kind && !other.finished) other.Stop();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		if (args.ContainsKey("easetype")) tween.ease = ToEnum<EaseType>(args["easetype"]);
		if (args.ContainsKey("looptype")) tween.loopType = ToEnum<LoopType>(args["looptype"]);
	}

	static T ToEnum<T>(object value) where T : struct
	{
		return value is T e ? e : (T)Enum.Parse(typeof(T), value.ToString(), true);
	}

	void Stop()
	{
		finished = true;
		enabled = false;
		Destroy(this);
	}

	void Begin()
	{
		begun = true;
		Transform t = transform;
		if (kind == Kind.Rotate)
		{
			startRotation = t.localRotation;
			from = Vector3.zero;
			end = (args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero) * 360f;
			SetAxes(ref end, 360f);
			return;
		}
		from = kind == Kind.Scale ? t.localScale : isLocal ? t.localPosition : t.position;
		end = from;
		object target = args[kind == Kind.Move ? "position" : "scale"];
		if (target is Transform targetTransform) end = kind == Kind.Scale ? targetTransform.localScale : isLocal ? targetTransform.localPosition : targetTransform.position;
		else if (target is Vector3 v) end = v;
		SetAxes(ref end, 1f);
	}

	void SetAxes(ref Vector3 v, float factor)
	{
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (args.ContainsKey(names[i])) v[i] = Convert.ToSingle(args[names[i]]) * factor;
	}

	void Update()
	{
		if (finished) return;
		passed += Time.deltaTime;
		if (passed + Epsilon < delay) return;
		if (!begun) Begin();
		double t = passed - delay;
		if (time <= 0f || loopType == LoopType.none)
		{
			if (time > 0f && t + Epsilon < time)
			{
				Apply(t / time);
				return;
			}
			Apply(1.0);
			Stop();
			if (args.ContainsKey("oncomplete"))
			{
				GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
				receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		while (t + Epsilon >= time)
		{
			t -= time;
			passed -= time;
			if (loopType == LoopType.pingPong) reversed = !reversed;
		}
		Apply(Math.Max(0.0, t) / time);
	}

	void Apply(double ratio)
	{
		float p = (float)(reversed ? 1.0 - ratio : ratio);
		if (ease == EaseType.easeOutExpo) p = p >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * p);
		Vector3 v = from + (end - from) * p;
		Transform t = transform;
		if (kind == Kind.Rotate) t.localRotation = startRotation * Quaternion.Euler(v);
		else if (kind == Kind.Scale) t.localScale = v;
		else if (isLocal) t.localPosition = v;
		else t.position = v;
	}
}
