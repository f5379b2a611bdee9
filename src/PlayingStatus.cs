/*
 * Swaps the attached GUITexture's image for one of the status textures and sizes it from the
 * screen. Playing, substituted and substitute use indexes 0 to 2 with a box 3.5% of the width by
 * 10% of the height, left in place. The other four use indexes 3 to 6 with a square 5% of the
 * width and also move it to viewport point (0.7, 0.91).
 */
using UnityEngine;

public class PlayingStatus : MonoBehaviour {
	
	public Texture2D[] status;
	GUITexture texture;
	
	// Use this for initialization
	void Start () {
		// The setters use this cached reference for pixelInset, so Start must run before any of
		// them is called.
		texture = GetComponent<GUITexture>();
	}
	
	public void SetPlaying()
	{
		GetComponent<GUITexture>().texture = status[0];
		float w = Screen.width * 0.035f;
		float h = Screen.height * 0.10f;
		texture.pixelInset = new Rect(0, 0, w, h);
	}
	
	public void SetSubstituted()
	{
		GetComponent<GUITexture>().texture = status[1];
		float w = Screen.width * 0.035f;
		float h = Screen.height * 0.10f;
		texture.pixelInset = new Rect(0, 0, w, h);
	}
	
	public void SetSubstitute()
	{
		GetComponent<GUITexture>().texture = status[2];
		float w = Screen.width * 0.035f;
		float h = Screen.height * 0.10f;
		texture.pixelInset = new Rect(0, 0, w, h);
	}
	
	public void SetDropped()
	{
		GetComponent<GUITexture>().texture = status[3];
		// Height also uses the width, which keeps the icon square: a 1024-pixel-wide screen gives
		// 51.2 by 51.2.
		float w = Screen.width * 0.05f;
		
		texture.pixelInset = new Rect(0, 0, w, w);
		transform.position = new Vector3(.7f, .91f, 0);
	}
	
	public void SetInjured()
	{
		GetComponent<GUITexture>().texture = status[4];
		float w = Screen.width * 0.05f;
		
		texture.pixelInset = new Rect(0, 0, w, w);
		transform.position = new Vector3(.7f, .91f, 0);
		
	}
	
	public void SetRested()
	{
		GetComponent<GUITexture>().texture = status[5];
		float w = Screen.width * 0.05f;
		
		texture.pixelInset = new Rect(0, 0, w, w);
		transform.position = new Vector3(.7f, .91f, 0);
		
	}
	
	public void SetSentOff()
	{		
		GetComponent<GUITexture>().texture = status[6];
		float w = Screen.width * 0.05f;
		
		texture.pixelInset = new Rect(0, 0, w, w);
		transform.position = new Vector3(.7f, .91f, 0);
		
	}
}
