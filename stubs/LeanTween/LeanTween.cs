// Stand-in for LeanTween (outside tween library): the static calls the project makes, stepping every
// live tween each engine frame (Engine.OnUpdate); tweens are dropped with their GameObject or at Engine.Reset.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInBack,
	easeOutBack
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Engine.OnUpdate += Update;
		Engine.OnReset += () => tweens.Clear();
	}

	// Rotations tween one local euler angle; the other two stay as they were when the tween began.
	public static LTDescr rotateX(GameObject go, float to, float time) { return Rotate(go, 0, to, time); }
	public static LTDescr rotateY(GameObject go, float to, float time) { return Rotate(go, 1, to, time); }
	public static LTDescr rotateZ(GameObject go, float to, float time) { return Rotate(go, 2, to, time); }

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Add(go, time, -1, to, () => t.position, v => t.position = v);
	}
	public static LTDescr moveY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add(go, time, 1, new Vector3(0f, to, 0f), () => t.position, v => t.position = v);
	}
	public static LTDescr moveLocalX(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add(go, time, 0, new Vector3(to, 0f, 0f), () => t.localPosition, v => t.localPosition = v);
	}
	public static LTDescr moveLocalY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add(go, time, 1, new Vector3(0f, to, 0f), () => t.localPosition, v => t.localPosition = v);
	}
	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Add(go, time, -1, to, () => t.localScale, v => t.localScale = v);
	}

	// Calls back with the current value and the descriptor's onUpdateParam each frame.
	public static LTDescr value(GameObject go, Action<float, object> callback, float from, float to, float time)
	{
		LTDescr d = null;
		d = Add(go, time, -1, new Vector3(to, 0f, 0f), () => new Vector3(from, 0f, 0f), v => callback(v.x, d.onUpdateParam));
		return d;
	}

	// Stops the object's tweens without calling their completion callbacks.
	public static void cancel(GameObject go) { tweens.RemoveAll(d => ReferenceEquals(d.target, go)); }

	static LTDescr Rotate(GameObject go, int axis, float to, float time)
	{
		Transform t = go.transform;
		Vector3 end = Vector3.zero;
		end[axis] = to;
		return Add(go, time, axis, end, () =>
		{
			// The start angle is read in (-180, 180], so a turn back to 0 takes the short way.
			Vector3 e = t.localEulerAngles;
			e[axis] = Mathf.Repeat(e[axis] + 180f, 360f) - 180f;
			if (e[axis] == -180f) e[axis] = 180f;
			return e;
		}, v => t.localEulerAngles = v);
	}

	static LTDescr Add(GameObject go, float time, int axis, Vector3 to, Func<Vector3> read, Action<Vector3> write)
	{
		var d = new LTDescr(go, time, axis, to, read, write, Time.frameCount);
		tweens.Add(d);
		return d;
	}

	static void Update()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			// A tween made during a frame starts counting from the next one.
			if (!tweens.Contains(d) || d.createdFrame >= Time.frameCount) continue;
			if (!d.target)
			{
				tweens.Remove(d);
				continue;
			}
			bool done;
			try { done = d.Step(d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime); }
			catch (Exception e) { Debug.LogException(e); done = true; }
			if (!done) continue;
			tweens.Remove(d);
			try { d.onComplete?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
}
