// Stand-in for the Unity engine: the device (screen, system info, random numbers, Android bridge with SharedPreferences in a file, immediate-mode GUI).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public struct LayerMask
	{
		public int value { get; set; }

		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class Screen
	{
		// A portrait phone screen, 1080x1920 pixels at 480 dpi.
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 480f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static Resolution[] resolutions
		{
			get { return new[] { new Resolution { width = width, height = height } }; }
		}
	}

	public sealed class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int maxTextureSize { get { return 4096; } }
	}

	public static class Random
	{
		private static System.Random s_random = new System.Random();

		/// <summary>A float from min to max, both inclusive.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)s_random.NextDouble() * (max - min);
		}

		/// <summary>An int from min (inclusive) to max (exclusive); min when max is not above min.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_random.Next(min, max);
		}
	}

	/// <summary>
	/// The Android bridge: no device here. The activity's SharedPreferences are kept in a file
	/// under Application.persistentDataPath; every other call does nothing and returns default values.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		private readonly string m_className;
		private readonly SharedPreferencesFile m_preferences;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_className = className;
			m_preferences = (args.Length == 1) ? args[0] as SharedPreferencesFile : null;
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			object result = null;
			if (m_className == "android.app.Activity" && methodName == "getSharedPreferences")
				result = new AndroidJavaObject("android.content.SharedPreferences", SharedPreferencesFile.Open((string)args[0]));
			else if (m_preferences != null)
				result = m_preferences.Call(this, methodName, args);
			return result == null ? default(ReturnType) : (ReturnType)result;
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (m_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
			return default(FieldType);
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// One SharedPreferences file (as JSON) and the edits that its editor holds until apply or commit.
	/// </summary>
	internal class SharedPreferencesFile
	{
		private static readonly Dictionary<string, SharedPreferencesFile> s_open = new Dictionary<string, SharedPreferencesFile>();

		private readonly string m_path;
		private readonly JObject m_values;
		// A null value removes its key.
		private JObject m_pending = new JObject();
		private bool m_clear;

		private SharedPreferencesFile(string path)
		{
			m_path = path;
			m_values = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
		}

		internal static SharedPreferencesFile Open(string name)
		{
			string path = Path.Combine(Application.persistentDataPath, "shared_prefs", name + ".json");
			lock (s_open)
			{
				SharedPreferencesFile file;
				if (!s_open.TryGetValue(path, out file))
					s_open[path] = file = new SharedPreferencesFile(path);
				return file;
			}
		}

		private static readonly Dictionary<string, Type> GetTypes = new Dictionary<string, Type>
		{
			{ "getString", typeof(string) }, { "getInt", typeof(int) }, { "getFloat", typeof(float) },
			{ "getLong", typeof(long) }, { "getBoolean", typeof(bool) }
		};

		internal object Call(AndroidJavaObject self, string methodName, object[] args)
		{
			lock (this)
			{
				if (GetTypes.ContainsKey(methodName))
				{
					JToken value = m_values[(string)args[0]];
					return value == null ? args[1] : value.ToObject(GetTypes[methodName]);
				}
				switch (methodName)
				{
					case "contains":
						return m_values[(string)args[0]] != null;
					case "edit":
						return new AndroidJavaObject("android.content.SharedPreferences$Editor", this);
					case "putString":
					case "putInt":
					case "putFloat":
					case "putLong":
					case "putBoolean":
						m_pending[(string)args[0]] = (args[1] == null) ? JValue.CreateNull() : JToken.FromObject(args[1]);
						return self;
					case "remove":
						m_pending[(string)args[0]] = JValue.CreateNull();
						return self;
					case "clear":
						m_clear = true;
						return self;
					case "apply":
					case "commit":
						if (m_clear)
							m_values.RemoveAll();
						foreach (JProperty edit in m_pending.Properties())
						{
							if (edit.Value.Type == JTokenType.Null)
								m_values.Remove(edit.Name);
							else
								m_values[edit.Name] = edit.Value;
						}
						m_pending = new JObject();
						m_clear = false;
						Directory.CreateDirectory(Path.GetDirectoryName(m_path));
						File.WriteAllText(m_path, m_values.ToString());
						return true;
				}
				return null;
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	/// <summary>Immediate-mode GUI: nothing is drawn; a button is pressed when player/ or a test asks for its text.</summary>
	public class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
	}

	public class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void Label(string text, params object[] options)
		{
		}

		// The text of the button pressed in this frame's OnGUI (EngineLoop.PressGUIButton), and whether a button showed it.
		internal static string s_pressing;
		internal static bool s_pressed;

		public static bool Button(string text, params object[] options)
		{
			if (s_pressing == null || s_pressed || text != s_pressing)
				return false;
			s_pressed = true;
			return true;
		}

		public static bool Button(GUIContent content, params object[] options)
		{
			return Button(content.text, options);
		}
	}
}
