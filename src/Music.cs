using UnityEngine;

/// <summary>
/// The menu music on the object "Music". A match pauses it and plays it again once the match is
/// over.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Music : MonoBehaviour {

	public void Pause() {
		GetComponent<AudioSource>().Pause();
	}

	/// <summary>
	/// Called on every frame of the end of a match, so it only starts the music when it is not
	/// already playing.
	/// </summary>
	public void MatchPlayed() {
		if (!GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Play();
		}
	}
}
