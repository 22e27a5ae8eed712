/*
 * Lists the tween targets and easing curves, and declares easing function signatures for floats
 * and Vector3 values.
 */
using UnityEngine;

public enum TweenType
{
	TweenPosition = 0,
	TweenRotation = 1,
	TweenAlpha = 2
}

public enum Ease
{
	Linear = 0,
	/// <summary>
	/// After Linear, each curve family has four members in the order In, Out, InOut, OutIn, so
	/// EaseInQuad is 1 and EaseOutInBounce is 40.
	/// </summary>
	EaseInQuad,
	EaseOutQuad,
	EaseInOutQuad,
	EaseOutInQuad,
	EaseInCubic,
	EaseOutCubic,
	EaseInOutCubic,
	EaseOutInCubic,
	EaseInQuart,
	EaseOutQuart,
	EaseInOutQuart,
	EaseOutInQuart,
	EaseInQuint,
	EaseOutQuint,
	EaseInOutQuint,
	EaseOutInQuint,
	EaseInSine,
	EaseOutSine,
	EaseInOutSine,
	EaseOutInSine,
	EaseInExpo,
	EaseOutExpo,
	EaseInOutExpo,
	EaseOutInExpo,
	EaseInCirc,
	EaseOutCirc,
	EaseInOutCirc,
	EaseOutInCirc,
	EaseInElastic,
	EaseOutElastic,
	EaseInOutElastic,
	EaseOutInElastic,
	EaseInBack,
	EaseOutBack,
	EaseInOutBack,
	EaseOutInBack,
	EaseInBounce,
	EaseOutBounce,
	EaseInOutBounce,
	EaseOutInBounce
}

/// <summary>
/// The arguments are elapsed time, start value, end value and total duration, in that order.
/// </summary>
public delegate float EaseFloat(float time, float valueStart, float valueEnd, float duration);
public delegate Vector3 EaseVector3(float time, Vector3 valueStart, Vector3 valueEnd, float duration);
