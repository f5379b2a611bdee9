/*
 * Runs a cycling aim meter: delta loops over 2 s, and Update moves the crosshair along a Quadratic
 * curve of that phase. Reading Height has side effects: it freezes the crosshair, shows the pow
 * marker and returns a Hermite value from minHeight to maxHeight taken from the reversed phase.
 * Update then hides the marker and restores the "X" 1.5 s later.
 */
using UnityEngine;

public class Biorhythm : MonoBehaviour {
		public UILabel crosshair;
		public UITexture pow;
		private float bioReadout;
		private float timeLength = 2.0f;
		float minHeight = 0.07f;
		float maxHeight = 0.25f;
		float minXhair = -100;
		float maxXhair = 100;
		private float delta = 0;
		/// <summary>
		/// Awakes this instance.
		/// </summary>
		private void Awake() {
				pow.enabled = false;
		}
		
		private bool shot = false;
		private float shotTimer = 0;
		
		public float Height {
			get {
				shot = true;
				shotTimer = 0;
				pow.enabled = true;
				crosshair.text = string.Empty;

				float x = FlickHelper.CalculateRangeValue(0f, timeLength, 1f, 0f, delta);
				bioReadout = FlickHelper.Hermite(minHeight, maxHeight, x);
				pow.transform.localPosition = new Vector3(0, FlickHelper.Hermite(maxXhair, minXhair, x), 0);
				return bioReadout;
			}
		}
		void Update() {
			delta+=Time.deltaTime;
			if (delta>timeLength) {
				delta = 0;
			}
			if (shot) {
				shotTimer += Time.deltaTime;
				if (shotTimer > 1.5f) {
					pow.enabled = false;
					shot = false;
					crosshair.text = "X";					
				}
				return;
			}
			
			float x = FlickHelper.CalculateRangeValue(0f, timeLength, 0f, 1f, delta);
			float xHair = FlickHelper.Quadratic(minXhair, maxXhair, x);
			crosshair.transform.localPosition = new Vector3(0, xHair, 0);
		}
}
