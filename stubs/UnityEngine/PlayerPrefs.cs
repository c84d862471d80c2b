// Stand-in for the Unity engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.json";

		// Values are int, float or string, as Unity keeps them.
		private static Dictionary<string, object> s_values;
		private static string s_loadedFrom;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (s_values == null || s_loadedFrom != path)
				{
					s_values = Read(path);
					s_loadedFrom = path;
				}
				return s_values;
			}
		}

		private static Dictionary<string, object> Read(string path)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (!File.Exists(path))
				return values;
			JObject root = JObject.Parse(File.ReadAllText(path));
			foreach (JProperty p in root.Properties())
			{
				JObject entry = (JObject)p.Value;
				string type = (string)entry["type"];
				if (type == "int")
					values[p.Name] = (int)entry["value"];
				else if (type == "float")
					values[p.Name] = float.Parse((string)entry["value"], CultureInfo.InvariantCulture);
				else
					values[p.Name] = (string)entry["value"];
			}
			return values;
		}

		private static void Write()
		{
			JObject root = new JObject();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				JObject entry = new JObject();
				if (pair.Value is int)
				{
					entry["type"] = "int";
					entry["value"] = (int)pair.Value;
				}
				else if (pair.Value is float)
				{
					entry["type"] = "float";
					entry["value"] = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					entry["type"] = "string";
					entry["value"] = (string)pair.Value;
				}
				root[pair.Key] = entry;
			}
			File.WriteAllText(FilePath, root.ToString(Formatting.Indented));
		}

		private static void Set(string key, object value)
		{
			Values[key] = value;
			Write();
		}

		/// <summary>
		/// Each setter writes the whole file at once, unlike Unity, which keeps changes in memory
		/// until Save or a normal quit; DeleteKey and DeleteAll write at once as well.
		/// </summary>
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Write();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}

		public static void Save()
		{
			Write();
		}

		// Forgets what was read, so the next access reads the file again.
		internal static void Reset()
		{
			s_values = null;
			s_loadedFrom = null;
		}
	}
}
