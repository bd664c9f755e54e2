// Stand-in for the Unity engine: Input. No touch screen here (touchCount is 0); the host plays the mouse pointer
// with SetMouse, and a press shows as GetMouseButtonDown(0) during the next frame.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Vector3 mouse;
		static bool pressed, down;

		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 exists here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }

		public static void SetMouse(Vector3 position, bool pressed)
		{
			mouse = position;
			if (pressed && !Input.pressed) down = true;
			Input.pressed = pressed;
		}

		internal static void EndFrame() { down = false; }
		internal static void Reset() { mouse = Vector3.zero; pressed = down = false; }
	}
}
