using UnityEngine;

/// <summary>
/// The score and state that the HUD scripts show.
/// </summary>
public class InGameState_Script : MonoBehaviour {
	public int score_local;
	public int score_visiting;
	public InGameState state = InGameState.Playing;
}
