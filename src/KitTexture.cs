/*
 * Swaps the GUITexture on this object for a kit image loaded by name from the Resources "Kits/"
 * folder.
 */
using UnityEngine;

public class KitTexture : MonoBehaviour {
	
	GUITexture kit;
	string path = "Kits/";
	
	// Use this for initialization
	void Start () {
		
	}
		
	public void SetKit(string kitname) {
		GetComponent<GUITexture>().texture = Resources.Load (path + kitname) as Texture;
		// A missing asset, or one that is not a Texture, leaves null, which is logged here.
		if(GetComponent<GUITexture>().texture == null) {
			D.error ("KitTexture, SetKit failed to load "+ path + kitname);
		}
	}
}
