/*
 * Advances match time only while the scene's InGameState_Script is Playing, scaled by
 * TRANSFORM_TIME, and shows it as mm:ss in a child GUIText every frame.
 */
using UnityEngine;
using P31RestKit;
public class ScorerTimeHUD : MonoBehaviour {
	public float timeMatch = 0;
	public float TRANSFORM_TIME = 1;
	public int minutes;
	public int seconds;
	private InGameState_Script inGame;
	// Use this for initialization
	void Start () {
		inGame = FindObjectOfType (typeof(InGameState_Script)) as InGameState_Script;
	}
	
	// Update is called once per frame
	void Update () {
		if (inGame.state == InGameState.Playing) {
			timeMatch += Time.deltaTime * TRANSFORM_TIME;
		}
		// Example: timeMatch 125.37 gives 12537 hundredths, so minutes 2 and seconds 5.
		int hundredths = (int)(timeMatch*100);
		minutes = hundredths/6000;
		seconds = (hundredths%6000)/100;
		string text = string.Format ("{0:00}:{1:00}",minutes,seconds);
		GetComponentInChildren<GUIText> ().text = text;
	}
}
