/*
 * Sets one crowd member's look and plays its reactions: Start applies a default costume and
 * enlarges the model, SetClothes swaps the texture, and the reaction methods play clips on the
 * attached Animation component. Only GoalScored records its choice in the state field, while Miss
 * and ClapOnce queue a return to idle.
 */
using UnityEngine;

public class Spectator : MonoBehaviour {

	private enum SpectatorStates { idle, miss, claponce, claprepeat, cheer2hands, cheerlefthand, cheerrighthand };
	public Texture[] costumes;

	SpectatorStates state = SpectatorStates.idle;

	// Use this for initialization
	void Start () {
		// Index 1 needs costumes to hold at least two textures, or this throws an index exception.
		GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = costumes[1];

		transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
	}

	public void SetClothes(int index) {
		GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = costumes[index];
	}
	
	public void GoalScored() {
		// Integer Random.Range excludes its upper bound, so cheer is 0 to 4 and each of the five
		// branches has an equal chance.
		int cheer = Random.Range(0, 5);
		if(cheer==0) {
			GetComponent<Animation>().Play("claprepeat");
			state = SpectatorStates.claprepeat;
		} else if(cheer==1) {
			GetComponent<Animation>().Play("claponce");
			state = SpectatorStates.claponce;
		} else if(cheer==2) {
			GetComponent<Animation>().Play("cheer2hands");
			state = SpectatorStates.cheer2hands;
		} else if(cheer==3) {
			GetComponent<Animation>().Play("cheerleftside");
			state = SpectatorStates.cheerlefthand;
		} else if(cheer==4) {
			GetComponent<Animation>().Play("cheerrightside");
			state = SpectatorStates.cheerrighthand;
		}
	}
	
	public void Miss() {
		GetComponent<Animation>().Play("miss");
		GetComponent<Animation>().PlayQueued("idle");
	}
	
	public void ClapOnce() {
		GetComponent<Animation>().Play("claponce");
		GetComponent<Animation>().PlayQueued("idle");
	}
	
	public void ClapRepeat() {
		// No idle clip is queued here, unlike Miss and ClapOnce, so this clip stays until another
		// call replaces it.
		GetComponent<Animation>().Play("claprepeat");
	}
	
	// Update is called once per frame
	void Update () {
		switch(state) {
		case SpectatorStates.idle:
			break;
		case SpectatorStates.claponce:
			break;
		case SpectatorStates.claprepeat:
			break;
		case SpectatorStates.miss:
			break;
		case SpectatorStates.cheerrighthand:
			break;
		case SpectatorStates.cheerlefthand:
			break;
		case SpectatorStates.cheer2hands:
			break;
		}
	}

}
