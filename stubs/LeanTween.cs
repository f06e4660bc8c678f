// Stand-in for the LeanTween asset: the tweens that the scripts start, advanced each frame by
// PlayerLoop, on scaled time unless told to ignore the time scale.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only linear, easeInQuad and easeOutQuad exist here, while LeanTween's own LeanTweenType has many
/// more curves.
/// </summary>
public enum LeanTweenType
{
	linear,
	easeInQuad,
	easeOutQuad
}

public class LTDescr
{
	internal Action<float> apply;

	internal float time;

	private float passed;

	private LeanTweenType ease;

	private bool ignoreTimeScale;

	private Action onComplete;

	public LTDescr setEase(LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}

	public LTDescr setIgnoreTimeScale(bool value)
	{
		ignoreTimeScale = value;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	internal bool Advance()
	{
		passed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = passed < time ? passed / time : 1f;
		apply(ease == LeanTweenType.easeInQuad ? t * t : ease == LeanTweenType.easeOutQuad ? t * (2f - t) : t);
		if (t < 1f)
		{
			return true;
		}
		onComplete?.Invoke();
		return false;
	}
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveX(RectTransform rectTrans, float to, float time)
	{
		float from = rectTrans.anchoredPosition.x;
		return Add(t => rectTrans.anchoredPosition = rectTrans.anchoredPosition with { x = Lerp(from, to, t) }, time);
	}

	public static LTDescr moveY(RectTransform rectTrans, float to, float time)
	{
		float from = rectTrans.anchoredPosition.y;
		return Add(t => rectTrans.anchoredPosition = rectTrans.anchoredPosition with { y = Lerp(from, to, t) }, time);
	}

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
	{
		Vector3 from = rectTrans.localScale;
		return Add(t => rectTrans.localScale = new Vector3(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t), Lerp(from.z, to.z, t)), time);
	}

	public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
	{
		float from = canvasGroup.alpha;
		return Add(t => canvasGroup.alpha = Lerp(from, to, t), time);
	}

	internal static void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (!tween.Advance())
			{
				tweens.Remove(tween);
			}
		}
	}

	private static LTDescr Add(Action<float> apply, float time)
	{
		LTDescr tween = new LTDescr { apply = apply, time = time };
		tweens.Add(tween);
		return tween;
	}

	// Ends exactly on the target.
	private static float Lerp(float from, float to, float t) => t < 1f ? from + (to - from) * t : to;
}
