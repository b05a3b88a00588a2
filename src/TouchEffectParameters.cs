using System;
using UnityEngine;

/// <summary>
/// Wobble of a touched button: the scale swings around the rest scale with a peak of extraScale
/// times it, damped to rest over duration seconds; selectedScale is the scale left after a touch.
/// </summary>
[Serializable]
public class TouchEffectParameters
{
	public Vector3 extraScale = new Vector3(1.15f, 1.15f, 1f);
	public float duration = 0.6f;
	public Vector3 selectedScale = Vector3.one;

	const int swings = 3;

	/// <summary>
	/// scale comes in as the peak (rest scale times extraScale) and leaves as the scale at the
	/// normalized time t; returns false once t is outside [0, 1), scale then untouched.
	/// </summary>
	public bool WobbleReaction(float t, ref Vector3 scale)
	{
		if (!(t >= 0f && t < 1f)) return false;
		Vector3 rest = new Vector3(Unscale(scale.x, extraScale.x), Unscale(scale.y, extraScale.y), Unscale(scale.z, extraScale.z));
		float k = Mathf.Sin(t * Mathf.PI * swings) * (1f - t);
		scale = rest + (scale - rest) * k;
		return true;
	}

	static float Unscale(float value, float factor)
	{
		return factor != 0f ? value / factor : value;
	}
}
