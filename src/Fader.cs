using UnityEngine;

/// <summary>
/// The black screen over the match. NewGame and Blacken turn it fully black and let it fade out
/// over fadeTime seconds; the match waits while it fades.
/// </summary>
public class Fader : MonoBehaviour {

	public float fadeTime = 0.5f;
	private float alpha = 0f;

	public bool amITransitioning {
		get { return alpha > 0f; }
	}

	public void NewGame() {
		Blacken();
	}

	public void Blacken() {
		alpha = 1f;
		SetAlpha();
	}

	void Update() {
		if (alpha > 0f) {
			alpha = Mathf.Max(0f, alpha - Time.deltaTime / fadeTime);
			SetAlpha();
		}
	}

	private void SetAlpha() {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget) {
			widget.alpha = alpha;
		}
	}
}
