/*
 * Turns elapsed time into a value between a start and an end. Each public curve passes one shape
 * function, rising from 0 at p = 0 to 1 at p = 1, to In, Out or InOut. In uses the shape as it is,
 * and Out mirrors it so the change starts fast and settles. InOut plays the shape over the first
 * half and its mirror over the second. Progress is the single place where elapsed time and
 * duration become p.
 */
using System;

/// <summary>
/// Easing curves for FadeScreen. Each takes (elapsed, startValue, endValue, duration) and goes from
/// startValue at 0 to endValue at duration; elapsed is held within [0, duration].
/// </summary>
public static class FadeEasing
{
	public static float Linear(float t, float b, float e, float d) { return In(t, b, e, d, p => p); }

	/// <summary>
	/// Back dips below 0 before rising: at p 0.5 it gives 0.25 × (1.35079 − 1.70158) ≈ −0.088, so
	/// BackIn first moves away from the end value.
	/// </summary>
	public static float BackIn(float t, float b, float e, float d) { return In(t, b, e, d, Back); }
	public static float BackOut(float t, float b, float e, float d) { return Out(t, b, e, d, Back); }
	public static float BackInOut(float t, float b, float e, float d) { return InOut(t, b, e, d, Back); }

	public static float BounceIn(float t, float b, float e, float d) { return In(t, b, e, d, Bounce); }
	public static float BounceOut(float t, float b, float e, float d) { return Out(t, b, e, d, Bounce); }
	public static float BounceInOut(float t, float b, float e, float d) { return InOut(t, b, e, d, Bounce); }

	public static float CubicIn(float t, float b, float e, float d) { return In(t, b, e, d, p => p * p * p); }
	public static float CubicOut(float t, float b, float e, float d) { return Out(t, b, e, d, p => p * p * p); }
	public static float CubicInOut(float t, float b, float e, float d) { return InOut(t, b, e, d, p => p * p * p); }

	public static float QuadIn(float t, float b, float e, float d) { return In(t, b, e, d, p => p * p); }
	public static float QuadOut(float t, float b, float e, float d) { return Out(t, b, e, d, p => p * p); }
	public static float QuadInOut(float t, float b, float e, float d) { return InOut(t, b, e, d, p => p * p); }

	public static float QuartIn(float t, float b, float e, float d) { return In(t, b, e, d, p => p * p * p * p); }
	public static float QuartOut(float t, float b, float e, float d) { return Out(t, b, e, d, p => p * p * p * p); }
	public static float QuartInOut(float t, float b, float e, float d) { return InOut(t, b, e, d, p => p * p * p * p); }

	public static float QuintIn(float t, float b, float e, float d) { return In(t, b, e, d, Quint); }
	public static float QuintOut(float t, float b, float e, float d) { return Out(t, b, e, d, Quint); }
	public static float QuintInOut(float t, float b, float e, float d) { return InOut(t, b, e, d, Quint); }

	public static float SineIn(float t, float b, float e, float d) { return In(t, b, e, d, Sine); }
	public static float SineOut(float t, float b, float e, float d) { return Out(t, b, e, d, Sine); }
	public static float SineInOut(float t, float b, float e, float d) { return InOut(t, b, e, d, Sine); }

	// Strong is the quintic curve.
	public static float StrongIn(float t, float b, float e, float d) { return In(t, b, e, d, Quint); }
	public static float StrongOut(float t, float b, float e, float d) { return Out(t, b, e, d, Quint); }
	public static float StrongInOut(float t, float b, float e, float d) { return InOut(t, b, e, d, Quint); }

	// The "in" shapes, each from 0 at p = 0 to 1 at p = 1.
	private static float Back(float p) { return p * p * (2.70158f * p - 1.70158f); }
	private static float Quint(float p) { return p * p * p * p * p; }
	private static float Sine(float p) { return 1f - (float)Math.Cos(p * Math.PI / 2); }

	/// <summary>
	/// Four parabolas are evaluated on q = 1 − p and flipped, so the curve starts at 0 and ends at
	/// 1. For example, p 0.5 gives q 0.5, which takes the second branch: f = 0.015625 + 0.75, and
	/// the result is 0.234375.
	/// </summary>
	private static float Bounce(float p)
	{
		float q = 1f - p;
		float f;
		if (q < 1f / 2.75f) f = 7.5625f * q * q;
		else if (q < 2f / 2.75f) { q -= 1.5f / 2.75f; f = 7.5625f * q * q + 0.75f; }
		else if (q < 2.5f / 2.75f) { q -= 2.25f / 2.75f; f = 7.5625f * q * q + 0.9375f; }
		else { q -= 2.625f / 2.75f; f = 7.5625f * q * q + 0.984375f; }
		return 1f - f;
	}

	private static float Progress(float t, float d)
	{
		// A zero or negative duration gives 1, so the curve jumps straight to the end value.
		// Otherwise t/d is clamped: t 3, d 2 gives 1, and t −1 gives 0.
		return d <= 0f ? 1f : Math.Min(1f, Math.Max(0f, t / d));
	}

	private static float In(float t, float b, float e, float d, Func<float, float> curve)
	{
		return b + (e - b) * curve(Progress(t, d));
	}

	private static float Out(float t, float b, float e, float d, Func<float, float> curve)
	{
		// Quad with p 0.5 gives 1 − (0.5)² = 0.75, so the value is three quarters of the way from
		// b to e.
		return b + (e - b) * (1f - curve(1f - Progress(t, d)));
	}

	private static float InOut(float t, float b, float e, float d, Func<float, float> curve)
	{
		float p = Progress(t, d);
		// Both halves meet at 0.5 because curve(1) is 1. QuadInOut with b 0, e 10, d 2, t 0.5
		// gives p 0.25; curve(0.5) = 0.25, halved to 0.125, so the result is 1.25.
		return b + (e - b) * (p < 0.5f ? curve(2f * p) / 2f : 1f - curve(2f - 2f * p) / 2f);
	}
}
