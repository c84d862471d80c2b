// Stand-in for the Unity engine: the log, written to the console.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public sealed class Debug
	{
		/// <summary>From UNITY_DEVELOPMENT_BUILD ("1" or "true"); off by default, a release build.</summary>
		public static bool isDebugBuild
		{
			get
			{
				string value = Environment.GetEnvironmentVariable("UNITY_DEVELOPMENT_BUILD");
				return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
			}
		}

		public static void Log(object message)
		{
			Write(LogType.Log, message);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception, exception == null ? "" : exception.StackTrace);
		}

		/// <summary>
		/// In Unity this pauses the editor, but here it only writes a log line.
		/// </summary>
		public static void Break()
		{
			Write(LogType.Log, "Debug.Break");
		}

		private static void Write(LogType type, object message)
		{
			Write(type, message, Environment.StackTrace);
		}

		private static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			if (type == LogType.Log)
				Console.Out.WriteLine("[Log] " + text);
			else
				Console.Error.WriteLine("[" + type + "] " + text);
			Application.RaiseLogMessage(text, stackTrace ?? "", type);
		}
	}
}
