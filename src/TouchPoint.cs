/*
 * Fades a UITexture from opaque to invisible over about one second once Fade is called, then snaps
 * alpha to 0 and stops.
 */
using UnityEngine;

public class TouchPoint : MonoBehaviour
{
	bool fade;
	
	public void Fade()
	{
		fade = true;
		GetComponent<UITexture>().alpha = 1f;
	}
	
	void Update() {
		if (fade) {
			GetComponent<UITexture>().alpha -= Time.deltaTime * 1f;
			if (GetComponent<UITexture>().alpha < 0.02f) {
				GetComponent<UITexture>().alpha = 0;
				fade = false;
			}
		}
	}
}
