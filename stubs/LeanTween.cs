// Stand-in for the LeanTween tweening library (LTEvent.cs, one of its files, stays in src/): a small
// working replacement. Each tween runs frame by frame from the value it finds to its target, eased,
// with repeat, ping-pong and an on-complete call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Only six easing types exist here, where LeanTween offers many more; linear has no case of its
/// own in Ease and falls to the default, which returns t unchanged.
/// </summary>
public enum LeanTweenType
{
	linear,
	easeInCubic,
	easeInBack,
	easeOutBack,
	easeInElastic,
	easeOutBounce
}

public class LTDescr
{
	internal GameObject target;
	internal float time;
	internal float elapsed;
	internal Action<float> apply;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal int repeat = 1;
	internal bool pingPong;
	internal bool backward;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}

	/// <summary>-1 repeats forever.</summary>
	public LTDescr setRepeat(int repeat)
	{
		this.repeat = repeat;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	// Moves one frame on; true when the tween has ended.
	internal bool Step()
	{
		elapsed += Time.deltaTime;
		float ratio = time <= 0 ? 1 : Math.Min(elapsed / time, 1f);
		apply(Ease(ease, backward ? 1 - ratio : ratio));
		if (ratio < 1)
			return false;
		elapsed = 0;
		// A ping-pong loop counts a way there and back as one pass.
		if (pingPong) {
			backward = !backward;
			if (backward)
				return false;
		}
		if (repeat > 0)
			repeat--;
		return repeat == 0;
	}

	internal static float Ease(LeanTweenType type, float t)
	{
		const float s = 1.70158f;
		switch (type) {
		case LeanTweenType.easeInCubic:
			return t * t * t;
		case LeanTweenType.easeInBack:
			return t * t * ((s + 1) * t - s);
		case LeanTweenType.easeOutBack:
			t -= 1;
			return t * t * ((s + 1) * t + s) + 1;
		case LeanTweenType.easeInElastic:
			if (t <= 0 || t >= 1)
				return t;
			return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - 0.075) * 2 * Math.PI / 0.3));
		case LeanTweenType.easeOutBounce:
			if (t < 1 / 2.75f)
				return 7.5625f * t * t;
			if (t < 2 / 2.75f) {
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		default:
			return t;
		}
	}
}

public static class LeanTween
{
	private static readonly List<LTDescr> _tweens = new List<LTDescr>();

	private static LTDescr Add(GameObject target, float time, Action<float> apply)
	{
		LTDescr tween = new LTDescr { target = target, time = time, apply = apply };
		_tweens.Add(tween);
		return tween;
	}

	private static float Lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform tr = gameObject.transform;
		Vector3 from = tr.localScale;
		return Add(gameObject, time, t => tr.localScale = from + (to - from) * t);
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		Transform tr = gameObject.transform;
		float from = tr.position.y;
		return Add(gameObject, time, t => tr.position = new Vector3(tr.position.x, Lerp(from, to, t), tr.position.z));
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform tr = gameObject.transform;
		Vector3 from = tr.localPosition;
		return Add(gameObject, time, t => tr.localPosition = from + (to - from) * t);
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Transform tr = gameObject.transform;
		float from = tr.eulerAngles.z;
		return Add(gameObject, time, t => tr.eulerAngles = new Vector3(tr.eulerAngles.x, tr.eulerAngles.y, Lerp(from, to, t)));
	}

	/// <summary>The sprite's colour where there is one, else the renderer's material.</summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
		Renderer renderer = gameObject.GetComponent<Renderer>();
		float from = sprite != null ? sprite.color.a : renderer.material.color.a;
		return Add(gameObject, time, t => {
			if (sprite != null)
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Lerp(from, to, t));
			else
				renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, Lerp(from, to, t));
		});
	}

	public static void cancel(GameObject gameObject)
	{
		_tweens.RemoveAll(t => t.target == gameObject);
	}

	internal static void Update()
	{
		foreach (LTDescr tween in _tweens.ToList()) {
			if (tween.target == null) {
				_tweens.Remove(tween);
			} else if (_tweens.Contains(tween) && tween.Step()) {
				_tweens.Remove(tween);
				tween.onComplete?.Invoke();
			}
		}
	}

	internal static void Clear()
	{
		_tweens.Clear();
	}
}
