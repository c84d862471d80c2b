// Stand-in for the Unity engine: input, the keys that player/ and tests press through EngineLoop; no touch reaches Input (taps go through NGUI's UICamera).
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
		private static readonly List<KeyValuePair<KeyCode, bool>> s_queuedKeys = new List<KeyValuePair<KeyCode, bool>>();
		private static readonly List<KeyCode> s_queuedReleases = new List<KeyCode>();

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }

		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }

		internal static void QueueKey(KeyCode key, bool down)
		{
			s_queuedKeys.Add(new KeyValuePair<KeyCode, bool>(key, down));
		}

		internal static void QueueRelease(KeyCode key)
		{
			s_queuedReleases.Add(key);
		}

		// Applies what was queued since the last frame.
		internal static void BeginFrame()
		{
			foreach (KeyValuePair<KeyCode, bool> k in s_queuedKeys)
			{
				if (k.Value)
					s_held.Add(k.Key);
				else
					s_held.Remove(k.Key);
			}
			s_queuedKeys.Clear();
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
			s_queuedKeys.Clear();
			s_queuedReleases.Clear();
		}
	}
}
