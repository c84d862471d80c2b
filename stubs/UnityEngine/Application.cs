// Stand-in for the Unity engine: the application (platform, version, paths, URLs, quitting, log callback), set from environment variables.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		MetroPlayerX86 = 18,
		WSAPlayerX86 = 18,
		WSAPlayerX64 = 19,
		MetroPlayerARM = 20,
		WSAPlayerARM = 20
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
		Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
		Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
		Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
		Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
		Turkish = 37, Ukrainian = 38, Vietnamese = 39, Unknown = 42
	}

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null)
				handler(condition, stackTrace, type);
		}

		private static T EnumSetting<T>(string variable, T fallback) where T : struct
		{
			string value = Environment.GetEnvironmentVariable(variable);
			T parsed;
			if (!string.IsNullOrEmpty(value) && Enum.TryParse(value, true, out parsed))
				return parsed;
			return fallback;
		}

		/// <summary>From UNITY_PLATFORM (a RuntimePlatform name); default Android, the build that the program is.</summary>
		public static RuntimePlatform platform
		{
			get { return EnumSetting("UNITY_PLATFORM", RuntimePlatform.Android); }
		}

		/// <summary>From UNITY_PERSISTENT_DATA_PATH; default a ZENLALIA folder in the temp directory. Created on demand.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Path.GetTempPath(), "ZENLALIA");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>From UNITY_INTERNET_REACHABILITY (a NetworkReachability name); default ReachableViaLocalAreaNetwork.</summary>
		public static NetworkReachability internetReachability
		{
			get { return EnumSetting("UNITY_INTERNET_REACHABILITY", NetworkReachability.ReachableViaLocalAreaNetwork); }
		}

		/// <summary>From UNITY_SYSTEM_LANGUAGE (a SystemLanguage name); default English.</summary>
		public static SystemLanguage systemLanguage
		{
			get { return EnumSetting("UNITY_SYSTEM_LANGUAGE", SystemLanguage.English); }
		}

		private static string s_version = "0.9.8.6";

		/// <summary>The bundle's versions, which the program hands over at the start, its own last (the default, 0.9.8.6 until then):
		/// UNITY_APP_VERSION takes one of them; any other value is refused with a line saying so, and the default stays.</summary>
		public static void SetBundleVersions(string[] versions)
		{
			s_version = versions[versions.Length - 1];
			string value = Environment.GetEnvironmentVariable("UNITY_APP_VERSION");
			if (string.IsNullOrEmpty(value))
				return;
			if (Array.IndexOf(versions, value) >= 0)
				s_version = value;
			else
				Debug.LogWarning("UNITY_APP_VERSION=" + value + " refused: the bundle's versions are " + string.Join(", ", versions) + "; the version stays " + s_version);
		}

		public static string version
		{
			get { return s_version; }
		}

		public static bool isPlaying { get { return true; } }
		public static string unityVersion { get { return "5.3.4f1"; } }

		public static string loadedLevelName { get { return EngineLoop.ActiveScene.name; } }

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return EngineLoop.HasScene(levelName);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			// As the engine does before it ends, every live behaviour hears OnApplicationQuit (here at once: the loop may end before another frame).
			foreach (GameObject go in EngineLoop.LiveGameObjects())
				EngineLoop.SendMessageTo(go, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			EngineLoop.QuitRequested = true;
		}
	}
}
