using UnityEngine;

/// <summary>
/// Base of the screens that pop their parts in.
/// </summary>
public class UIAnims : MonoBehaviour
{
	/// <summary>
	/// Shrinks the target to nothing at once and pops it back to full size with an elastic ease
	/// once the delay has passed.
	/// </summary>
	public void AnimIn(GameObject target, float delay, float time)
	{
		target.transform.localScale = new Vector3(0f, 0f, 0f);
		RCTween.ScaleTo(target, new RCTweenObject(1f, 1f, 1f, time, delay, RCTween.EaseType_easeOutElastic, true));
	}
}
