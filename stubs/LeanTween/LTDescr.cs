// Stand-in for LeanTween's LTDescr (outside tween library): one tween, set up by the chaining setters
// and stepped by LeanTween each engine frame.
using System;
using UnityEngine;

public class LTDescr
{
	const double Epsilon = 1e-5;
	enum Loop { None, Clamp, PingPong }

	internal readonly GameObject target;
	internal readonly int createdFrame;
	internal bool useEstimatedTime;
	internal object onUpdateParam;
	readonly float time;
	readonly int axis;
	readonly Vector3 to;
	readonly Func<Vector3> read;
	readonly Action<Vector3> write;
	float delay;
	LeanTweenType ease = LeanTweenType.linear;
	Loop loop;
	int loopsLeft = -1;
	double passed;
	bool begun, reversed;
	Vector3 from, end;

	public Action onComplete;

	// axis >= 0: only that component of `to` is the target, the others keep their start values.
	internal LTDescr(GameObject target, float time, int axis, Vector3 to, Func<Vector3> read, Action<Vector3> write, int frame)
	{
		this.target = target;
		this.time = time;
		this.axis = axis;
		this.to = to;
		this.read = read;
		this.write = write;
		createdFrame = frame;
	}

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	public LTDescr setOnComplete(Action callback) { onComplete = callback; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimated) { useEstimatedTime = useEstimated; return this; }
	public LTDescr setOnUpdateParam(object param) { onUpdateParam = param; return this; }
	// Without a count the loop runs until cancelled; with one, ping-pong counts there-and-back trips
	// and clamp counts runs, and the tween then completes.
	public LTDescr setLoopClamp(int loops = -1) { loop = Loop.Clamp; loopsLeft = loops; return this; }
	public LTDescr setLoopPingPong(int loops = -1) { loop = Loop.PingPong; loopsLeft = loops; return this; }

	// Advances the tween; true when it has finished.
	internal bool Step(float dt)
	{
		passed += dt;
		if (passed + Epsilon < delay) return false;
		if (!begun)
		{
			begun = true;
			from = read();
			end = from;
			if (axis >= 0) end[axis] = to[axis];
			else end = to;
		}
		double t = passed - delay;
		if (time <= 0f || loop == Loop.None)
		{
			if (time > 0f && t + Epsilon < time)
			{
				Apply(t / time);
				return false;
			}
			Apply(1.0);
			return true;
		}
		while (t + Epsilon >= time)
		{
			t -= time;
			passed -= time;
			if (loop == Loop.PingPong) reversed = !reversed;
			if (loopsLeft > 0 && (loop == Loop.Clamp || !reversed) && --loopsLeft == 0)
			{
				Apply(loop == Loop.Clamp ? 1.0 : 0.0);
				return true;
			}
		}
		Apply(Math.Max(0.0, t) / time);
		return false;
	}

	void Apply(double ratio)
	{
		float p = (float)(reversed ? 1.0 - ratio : ratio);
		write(from + (end - from) * Ease(p));
	}

	float Ease(float p)
	{
		const float c1 = 1.70158f, c3 = c1 + 1f;
		switch (ease)
		{
			case LeanTweenType.easeInBack: return c3 * p * p * p - c1 * p * p;
			case LeanTweenType.easeOutBack:
				float q = p - 1f;
				return 1f + c3 * q * q * q + c1 * q * q;
			default: return p;
		}
	}
}
