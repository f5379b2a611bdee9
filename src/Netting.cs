using UnityEngine;
using System;
using System.Collections;

public class Netting : MonoBehaviour {

	Shader ripple;
	Shader still;
	
	// ripple frequency and amplitude
	private float freq = 100.0f;
	/// <summary>
	/// The ripple starts at frequency 100 and scale 0.4; each step of RippleNet halves both.
	/// </summary>
	private float scale = 0.4f;
	
	private DateTime then = DateTime.Now;

	// no constant wobbling net anymore
	// the netting is just a mesh, not game object like the bars
	// to do this you must attach a shader script
	// on this script's game object
	
	// Use this for initialization
	void Start () {
		// A shader missing from the build returns null from Find, and the net would then lose its
		// material shader.
		ripple = Shader.Find("Custom/Ripple");
		still = Shader.Find("Mobile/Particles/Additive");
		StillShader();
	}
	
	public void StillShader() {
		// Assigning to .material uses a per-renderer material instance, so other objects sharing
		// the material are not changed.
		GetComponent<Renderer>().material.shader = still;
	}
	
	public void RippleShader() {
		freq = 100.0f;
		scale = 0.4f;
		GetComponent<Renderer>().material.shader = ripple;		
		GetComponent<Renderer>().material.SetFloat("_ScaleFactor", scale);
		GetComponent<Renderer>().material.SetFloat("_Frequency", freq);
	}

	public void HitWoodwork() {
		// scale factor is wobble height
		freq = 50.0f;
		scale = 0.1f;
		GetComponent<Renderer>().material.shader = ripple;		
		GetComponent<Renderer>().material.SetFloat("_ScaleFactor", scale);
		GetComponent<Renderer>().material.SetFloat("_Frequency", freq);
			
		StopCoroutine("RippleNet");
		StartCoroutine("RippleNet", 0.3f);
	}
	
	public void NetHit() {
		// Ignores hits less than one second apart so that an active ripple is not restarted.
		if((DateTime.Now.Subtract(then)).TotalSeconds > 1) {
			then = DateTime.Now;
			RippleShader();
			StopCoroutine("RippleNet");
			StartCoroutine("RippleNet", 3.0f);
		}
	}
	
	public void NetHitQuick() {		
		if((DateTime.Now.Subtract(then)).TotalSeconds > 1) {
			then = DateTime.Now;
			RippleShader();
			StopCoroutine("RippleNet");
			StartCoroutine("RippleNet", 0.5f);
		}
	}	

	/// <summary>
	/// Decays over secs + secs/2 + secs/2 = 2×secs; for example 0.5 s quick hit: 100/0.4 → 50/0.2
	/// at 0.5 s, → 25/0.1 at 0.75 s, still at 1.0 s.
	/// </summary>
	IEnumerator RippleNet(float secs) {
		yield return new WaitForSeconds(secs);
		// Halves whatever values are current; a new hit stops the ripple before it starts another.
		freq = freq/2.0f;
		scale = scale/2.0f;
		GetComponent<Renderer>().material.SetFloat("_ScaleFactor", scale);
		GetComponent<Renderer>().material.SetFloat("_Frequency", freq);
				
		yield return new WaitForSeconds(secs/2.0f);
		freq = freq/2.0f;
		scale = scale/2.0f;
		GetComponent<Renderer>().material.SetFloat("_ScaleFactor", scale);
		GetComponent<Renderer>().material.SetFloat("_Frequency", freq);
		
		yield return new WaitForSeconds(secs/2.0f);
		StillShader();
	}
	
	IEnumerator RippleNetAndRest(float secs) {
		yield return new WaitForSeconds(secs);
		freq = freq/2.0f;
		scale = scale/2.0f;
		GetComponent<Renderer>().material.SetFloat("_ScaleFactor", scale);
		GetComponent<Renderer>().material.SetFloat("_Frequency", freq);
				
		yield return new WaitForSeconds(secs);
		StillShader();
	}
}
