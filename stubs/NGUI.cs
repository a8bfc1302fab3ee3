// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenRotation) and UIDragObject.
// A tween plays while enabled, moves its transform from `from` to `to` (or back) over `duration`
// seconds of scaled time, and turns itself off at the end.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	bool forward = true;

	public void PlayForward()
	{
		forward = true;
		enabled = true;
	}

	public void PlayReverse()
	{
		forward = false;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		Sample(factor);
	}

	public void ResetAndPlay()
	{
		forward = true;
		ResetToBeginning();
		enabled = true;
	}

	void Update()
	{
		factor = Math.Clamp(factor + (forward ? 1 : -1) * Time.deltaTime / duration, 0f, 1f);
		Sample(factor);
		if (factor == (forward ? 1f : 0f)) enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
}

// Dragging itself is done by the example's drop and rub commands while this is enabled.
public class UIDragObject : MonoBehaviour { }
