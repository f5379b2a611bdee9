// Stand-in for UnityEngine.SceneManagement: LoadScene asks the host to open a registered scene at the end of the frame (an unregistered one opens empty); single scenes only, no async loads.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { StandIn.pendingScene = sceneName; }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene(StandIn.activeScene); }
	}

	public struct Scene
	{
		readonly string _name;

		internal Scene(string name) { _name = name; }

		public string name { get { return _name; } }
	}

	public enum LoadSceneMode { Single }
}
