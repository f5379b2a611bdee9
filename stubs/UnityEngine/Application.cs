// Stand-in for UnityEngine.Application and Screen: the data folder and screen size the host sets (default 1920x1080 landscape); no platform, no quit.
namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get { return StandIn.DataPath; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}
}
