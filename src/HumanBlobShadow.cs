using UnityEngine;
using UnityEngine.Rendering;

// on or off - just switch this off for performance reasons
// on Ball & Shoot_Panel game object in Kick_through scene
// on the Human game object (switch on/off) in PlayMatch scene

public class HumanBlobShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SwitchShadows();
	}
	
	public void SwitchShadows() {
		// Always switches blob shadows on; BlobShadowsOff is never reached from here.
		BlobShadowsOn();
	}
	
	public void BlobShadowsOn () {
		// Real shadow casting is turned off on skinned meshes while the blob shadow object is
		// active, so only one kind of shadow shows.
		foreach (GameObject ob in GameObject.FindGameObjectsWithTag("skinnedMesh")) {
			if(ob.GetComponent<SkinnedMeshRenderer>()) {						
				ob.GetComponent<SkinnedMeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
			}
		}
		this.gameObject.SetActive(true);
	}
	
	private void BlobShadowsOff () {
		foreach (GameObject ob in GameObject.FindGameObjectsWithTag("skinnedMesh")) {
			if(ob.GetComponent<SkinnedMeshRenderer>()) {						
				ob.GetComponent<SkinnedMeshRenderer>().shadowCastingMode = ShadowCastingMode.On;
			}
		}
		this.gameObject.SetActive(false);
	}
}
