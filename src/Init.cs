/*
 * Starts Play Games services with debug logging only in debug builds and tries a silent sign-in.
 * Then it makes sure an object named SSEngine exists before opening the start menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Prime31;

public class Init : MonoBehaviour {

	private GameObject ssEngine;

	void Start () {
		// play game services init
		PlayGameServices.enableDebugLog(Debug.isDebugBuild);
		PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
		PlayGameServices.attemptSilentAuthentication();

		#region sscore

		ssEngine = GameObject.Find("SSEngine");
		
		if(!ssEngine)
		{
			ssEngine = (GameObject) Instantiate(Resources.Load("Data/SSEngine"));
			// Instantiate appends "(Clone)" to the name, so it is renamed; other scripts find the
			// engine by this exact name.
			ssEngine.name = "SSEngine";
		}

		#endregion
		
		SceneManager.LoadScene("StartMenu");
	}

}
