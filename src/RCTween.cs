using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Tween helper. The tweens of a target run on an RCTween component added to it, so they only
/// advance while the target is active, in scaled time.
/// </summary>
public class RCTween : MonoBehaviour
{
	/// <summary>
	/// Leaves its axis as it is.
	/// </summary>
	public const float NULL = float.NaN;

	public const string EaseType_easeInQuad = "easeInQuad";
	public const string EaseType_easeOutQuad = "easeOutQuad";
	public const string EaseType_easeInOutQuad = "easeInOutQuad";
	public const string EaseType_easeInBack = "easeInBack";
	public const string EaseType_easeOutBack = "easeOutBack";
	public const string EaseType_easeInOutBack = "easeInOutBack";
	public const string EaseType_easeOutElastic = "easeOutElastic";

	/// <summary>
	/// A new tween replaces the running tweens of the same one of these kinds.
	/// </summary>
	const int MOVE = 0;
	const int SCALE = 1;
	const int ROTATE = 2;
	const int FADE = 3;

	List<RCTweenObject> tweens = new List<RCTweenObject>();

	public static void MoveTo(GameObject target, RCTweenObject tween) { Add(target, tween, MOVE, false, false); }
	public static void MoveFrom(GameObject target, RCTweenObject tween) { Add(target, tween, MOVE, true, false); }
	/// <summary>
	/// By tweens add x, y and z to the current value, with a NaN axis taken as 0.
	/// </summary>
	public static void MoveBy(GameObject target, RCTweenObject tween) { Add(target, tween, MOVE, false, true); }
	public static void ScaleTo(GameObject target, RCTweenObject tween) { Add(target, tween, SCALE, false, false); }
	public static void ScaleFrom(GameObject target, RCTweenObject tween) { Add(target, tween, SCALE, true, false); }
	/// <summary>
	/// Counts in whole turns: y = 0.5 turns 180 degrees.
	/// </summary>
	public static void RotateBy(GameObject target, RCTweenObject tween) { Add(target, tween, ROTATE, false, true); }
	public static void FadeTo(GameObject target, RCTweenObject tween) { Add(target, tween, FADE, false, false); }

	/// <summary>
	/// Clears the target's graphics at once, then fades them up to alpha.
	/// </summary>
	public static void FadeIn(GameObject target, float time, float delay, string easeType, float alpha)
	{
		foreach (Graphic graphic in target.GetComponentsInChildren<Graphic>(true))
			SetAlpha(graphic, 0f);
		// FadeOut fades to any alpha, so after the reset to 0 it fades in to alpha.
		FadeOut(target, time, delay, easeType, alpha);
	}

	public static void FadeOut(GameObject target, float time, float delay, string easeType, float alpha = 0f)
	{
		RCTweenObject tween = new RCTweenObject(NULL, NULL, NULL, time, delay, easeType, true);
		tween.alpha = alpha;
		FadeTo(target, tween);
	}

	/// <summary>
	/// Ends the target's tweens without calling their oncomplete.
	/// </summary>
	public static void Stop(GameObject target)
	{
		RCTween runner = target.GetComponent<RCTween>();
		if (runner != null)
			runner.tweens.Clear();
	}

	/// <summary>
	/// A new tween replaces the target's running tweens of the same kind; delayed ones still wait.
	/// A From tween jumps to its given values now and ends at the current ones.
	/// </summary>
	static void Add(GameObject target, RCTweenObject tween, int type, bool isFrom, bool isBy)
	{
		RCTween runner = target.GetComponent<RCTween>();
		if (runner == null)
			runner = target.AddComponent<RCTween>();
		// A delayed tween stays queued. Whichever tween of a kind starts last removes the others
		// when it begins.
		runner.tweens.RemoveAll(t => t.type == type && t.started);

		tween.type = type;
		tween.isBy = isBy;
		tween.started = false;
		tween.elapsed = 0f;
		tween.hasStartValue = isFrom;
		if (isFrom)
		{
			// endValue is the value before the jump. NaN axes keep their current value in
			// startValue.
			tween.endValue = runner.GetValue(tween);
			tween.startValue = Fill(tween.endValue, tween);
			runner.SetValue(tween, tween.startValue);
		}
		runner.tweens.Add(tween);
	}

	void Update()
	{
		// Iterates a copy, because onstart and oncomplete can add or stop tweens. Tweens removed
		// meanwhile are skipped.
		foreach (RCTweenObject tween in tweens.ToArray())
		{
			if (!tweens.Contains(tween))
				continue;

			// The same small allowance as the engine's WaitForSeconds, for the summed frame times.
			tween.elapsed += Time.deltaTime;
			if (tween.elapsed < tween.delay - 0.0001f)
				continue;

			if (!tween.started)
				Begin(tween);

			// Within 0.0001 of the end, t snaps to 1 so the tween lands exactly on its end value.
			// With time 0 this gives t = 1 at once, with no division. Example: delay 0.5, time 1,
			// elapsed 1.0 gives t = 0.5.
			float t = tween.elapsed >= tween.delay + tween.time - 0.0001f ? 1f : Mathf.Clamp01((tween.elapsed - tween.delay) / tween.time);
			float e = Ease(tween.easeType, t);
			if (tween.type == FADE)
			{
				for (int i = 0; i < tween.graphics.Count; i++)
					SetAlpha(tween.graphics[i], tween.startAlphas[i] + (tween.alpha - tween.startAlphas[i]) * e);
			}
			else
			{
				SetValue(tween, tween.startValue + (tween.endValue - tween.startValue) * e);
			}

			if (t >= 1f)
			{
				// Removed before oncomplete, so a tween that oncomplete adds is left alone.
				tweens.Remove(tween);
				if (tween.oncomplete != null)
					tween.oncomplete();
			}
		}
	}

	void Begin(RCTweenObject tween)
	{
		tween.started = true;
		tweens.RemoveAll(t => t != tween && t.type == tween.type && t.started);

		if (tween.onstart != null)
			tween.onstart();

		if (tween.type == FADE)
		{
			// The graphics are collected when the fade begins, inactive ones included. Graphics
			// added later are not faded by this tween.
			tween.graphics = new List<Graphic>(GetComponentsInChildren<Graphic>(true));
			tween.startAlphas = tween.graphics.ConvertAll(g => g.color.a);
		}
		else if (!tween.hasStartValue)
		{
			tween.startValue = GetValue(tween);
			if (tween.isBy)
			{
				// Example: RotateBy y = 0.25 from 30 degrees ends at 120.
				float amount = tween.type == ROTATE ? 360f : 1f;
				tween.endValue = tween.startValue + new Vector3(Zero(tween.x), Zero(tween.y), Zero(tween.z)) * amount;
			}
			else
			{
				tween.endValue = Fill(tween.startValue, tween);
			}
		}
	}

	Vector3 GetValue(RCTweenObject tween)
	{
		if (tween.type == SCALE)
			return transform.localScale;
		if (tween.type == ROTATE)
			return transform.localEulerAngles;
		// isLocal chooses between the local and the world position, for moves only.
		return tween.isLocal ? transform.localPosition : transform.position;
	}

	void SetValue(RCTweenObject tween, Vector3 value)
	{
		if (tween.type == SCALE)
			transform.localScale = value;
		else if (tween.type == ROTATE)
			transform.localEulerAngles = value;
		else if (tween.isLocal)
			transform.localPosition = value;
		else
			transform.position = value;
	}

	static Vector3 Fill(Vector3 current, RCTweenObject tween)
	{
		return new Vector3(float.IsNaN(tween.x) ? current.x : tween.x, float.IsNaN(tween.y) ? current.y : tween.y, float.IsNaN(tween.z) ? current.z : tween.z);
	}

	static float Zero(float value)
	{
		return float.IsNaN(value) ? 0f : value;
	}

	static void SetAlpha(Graphic graphic, float alpha)
	{
		Color color = graphic.color;
		color.a = alpha;
		graphic.color = color;
	}

	static float Ease(string easeType, float t)
	{
		// The back eases overshoot: easeOutBack at t = 0.5 gives about 1.088, past the end value.
		const float s = 1.70158f;
		switch (easeType)
		{
		case EaseType_easeInQuad:
			return t * t;
		case EaseType_easeOutQuad:
			return -t * (t - 2f);
		case EaseType_easeInOutQuad:
			// Both halves give 0.5 at t = 0.5, so the curve has no jump.
			return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case EaseType_easeInBack:
			return t * t * ((s + 1f) * t - s);
		case EaseType_easeOutBack:
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		case EaseType_easeInOutBack:
			const float s2 = s * 1.525f;
			t *= 2f;
			if (t < 1f)
				return 0.5f * t * t * ((s2 + 1f) * t - s2);
			t -= 2f;
			return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
		case EaseType_easeOutElastic:
			// Returns 0 and 1 exactly at the ends, where the formula would land only near 1.
			if (t <= 0f || t >= 1f)
				return t;
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
		default:
			// Unknown and null ease types are linear.
			return t;
		}
	}
}
