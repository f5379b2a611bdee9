/*
 * Late each frame, copies the scene's InGameState_Script local and visiting scores into a child
 * GUIText as "local - visiting".
 */
using UnityEngine;
using P31RestKit;
public class ScoreHUD : MonoBehaviour {
	private InGameState_Script inGame;
	
	void Start () {
		inGame = FindObjectOfType (typeof(InGameState_Script)) as InGameState_Script;
	}
	void LateUpdate () {
		GetComponentInChildren<GUIText> ().text = inGame.score_local +" - " + inGame.score_visiting;
	}
}
