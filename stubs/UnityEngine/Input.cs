// Stand-in for UnityEngine.Input: the touches the host sets (StandIn.SetTouches); the mouse button is a touch that begins; no keyboard, so no key is ever down.
namespace UnityEngine
{
	public static class Input
	{
		internal static Touch[] current = new Touch[0];

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKeyDown(KeyCode key) { return false; }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began;
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }
}
