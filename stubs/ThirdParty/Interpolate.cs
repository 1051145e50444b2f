// Stand-in for the Interpolate easing helper (written here from its callers): the standard easing curves,
// each a function of (start, distance, elapsed time, duration).
using System;

public class Interpolate
{
	public enum EaseType { Linear, EaseInQuad, EaseOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInOutSine }

	public delegate float Function(float start, float distance, float elapsedTime, float duration);

	public static Function Ease(EaseType type)
	{
		switch (type)
		{
			case EaseType.EaseInQuad: return (s, d, e, t) => s + d * P(e, t) * P(e, t);
			case EaseType.EaseOutQuad: return (s, d, e, t) => s - d * P(e, t) * (P(e, t) - 2f);
			case EaseType.EaseInCubic: return (s, d, e, t) => s + d * P(e, t) * P(e, t) * P(e, t);
			case EaseType.EaseOutCubic: return (s, d, e, t) => { float p = P(e, t) - 1f; return s + d * (p * p * p + 1f); };
			case EaseType.EaseInOutCubic: return (s, d, e, t) => { float p = P(e, t) * 2f; if (p < 1f) return s + d / 2f * p * p * p; p -= 2f; return s + d / 2f * (p * p * p + 2f); };
			case EaseType.EaseInOutSine: return (s, d, e, t) => s - d / 2f * ((float)Math.Cos(Math.PI * P(e, t)) - 1f);
			default: return (s, d, e, t) => s + d * P(e, t);
		}
	}

	// the elapsed share of the duration, kept within 0..1
	static float P(float elapsed, float duration)
	{
		if (duration <= 0f) return 1f;
		return Math.Max(0f, Math.Min(1f, elapsed / duration));
	}
}
