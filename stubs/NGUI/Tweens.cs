// Stand-in for NGUI's tweens: while enabled they move their value from `from` to `to` over `duration` seconds of game time, then disable themselves; no easing curves, styles or callbacks.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	float factor;

	public float duration = 1f;

	public void PlayForward() { enabled = true; }

	public void ResetToBeginning() {
		factor = 0f;
		Sample(0f);
	}

	void Update() {
		factor = duration > 0f ? Mathf.Min(1f, factor + Time.deltaTime / duration) : 1f;
		Sample(factor);
		if (factor >= 1f) enabled = false;
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float f) {
		UIRect rect = GetComponent<UIRect>();
		if (rect) rect.alpha = from + (to - from) * f;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float f) {
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
}
