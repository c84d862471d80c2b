// Stand-in for the Unity engine: input (keys, touches, mouse) as player/ and tests inject it through EngineLoop.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Menu = 319
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public sealed class Input
	{
		private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
		private static readonly List<KeyValuePair<KeyCode, bool>> s_queuedKeys = new List<KeyValuePair<KeyCode, bool>>();
		private static readonly List<KeyCode> s_queuedReleases = new List<KeyCode>();
		private static Touch[] s_touches = new Touch[0];
		private static Touch[] s_queuedTouches;
		private static readonly bool[] s_buttons = new bool[3];
		private static readonly bool[] s_buttonsBefore = new bool[3];
		private static bool[] s_queuedButtons;
		private static Vector3 s_queuedMouse;

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }

		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !s_buttonsBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !s_buttons[button] && s_buttonsBefore[button]; }

		internal static void QueueKey(KeyCode key, bool down)
		{
			s_queuedKeys.Add(new KeyValuePair<KeyCode, bool>(key, down));
		}

		internal static void QueueRelease(KeyCode key)
		{
			s_queuedReleases.Add(key);
		}

		internal static void QueueTouches(Touch[] touches)
		{
			s_queuedTouches = touches ?? new Touch[0];
		}

		internal static void QueueMouse(Vector3 position, int[] buttonsHeld)
		{
			s_queuedMouse = position;
			s_queuedButtons = new bool[3];
			foreach (int b in buttonsHeld ?? new int[0])
				if (b >= 0 && b < 3)
					s_queuedButtons[b] = true;
		}

		// Applies what was queued since the last frame.
		internal static void BeginFrame()
		{
			s_down.Clear();
			s_up.Clear();
			foreach (KeyValuePair<KeyCode, bool> k in s_queuedKeys)
			{
				if (k.Value && s_held.Add(k.Key))
					s_down.Add(k.Key);
				else if (!k.Value && s_held.Remove(k.Key))
					s_up.Add(k.Key);
			}
			s_queuedKeys.Clear();
			if (s_queuedTouches != null)
			{
				s_touches = s_queuedTouches;
				s_queuedTouches = null;
			}
			System.Array.Copy(s_buttons, s_buttonsBefore, 3);
			if (s_queuedButtons != null)
			{
				System.Array.Copy(s_queuedButtons, s_buttons, 3);
				mousePosition = s_queuedMouse;
				s_queuedButtons = null;
			}
		}

		// Presses meant for one frame are released for the next one.
		internal static void EndFrame()
		{
			foreach (KeyCode key in s_queuedReleases)
				s_queuedKeys.Add(new KeyValuePair<KeyCode, bool>(key, false));
			s_queuedReleases.Clear();
		}

		internal static void Reset()
		{
			s_held.Clear();
			s_down.Clear();
			s_up.Clear();
			s_queuedKeys.Clear();
			s_queuedReleases.Clear();
			s_touches = new Touch[0];
			s_queuedTouches = null;
			s_queuedButtons = null;
			for (int i = 0; i < 3; i++)
			{
				s_buttons[i] = false;
				s_buttonsBefore[i] = false;
			}
			mousePosition = Vector3.zero;
		}
	}
}
