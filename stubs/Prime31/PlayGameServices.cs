// Stand-in for Prime31's Google Play Game Services plug-in: there is no Google Play here, so sign-in never succeeds and achievements are never unlocked.
using System;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool debugLog;

		public static void enableDebugLog(bool shouldEnable) { debugLog = shouldEnable; }

		public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) {
			Log("init " + clientId);
		}

		public static void attemptSilentAuthentication() { Log("silent sign-in: no Google Play services here, not signed in"); }

		public static bool isSignedIn() { return false; }

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
			if (!isSignedIn()) Log("not signed in, achievement " + achievementId + " not unlocked");
		}

		static void Log(string text) { if (debugLog) Console.WriteLine("PlayGameServices: " + text); }
	}
}
