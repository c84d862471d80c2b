// Stand-in for the Unity engine: Resources (text assets from files, blank art for any other asset: a placeholder of the asked type, or of the type its folder names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] m_bytes;

		public TextAsset() : this(new byte[0])
		{
		}

		internal TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}

		public byte[] bytes { get { return m_bytes; } }

		public override string ToString()
		{
			return text;
		}
	}

	public sealed class Resources
	{
		private static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();
		private static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();

		/// <summary>UNITY_RESOURCES_PATH, else the Resources folder beside the program.</summary>
		internal static string Root
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
				return string.IsNullOrEmpty(root) ? Path.Combine(AppContext.BaseDirectory, "Resources") : root;
			}
		}

		private static string FindFile(string path)
		{
			string full = Path.Combine(Root, path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(full);
			string file = Path.GetFileName(full);
			if (string.IsNullOrEmpty(file) || !Directory.Exists(dir))
				return null;
			foreach (string candidate in Directory.GetFiles(dir, file + ".*"))
				if (Path.GetFileNameWithoutExtension(candidate) == file && !candidate.EndsWith(".meta") && !candidate.EndsWith(".layout"))
					return candidate;
			return null;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
			{
				string file = FindFile(path);
				if (file != null)
				{
					TextAsset asset = new TextAsset(File.ReadAllBytes(file));
					asset.name = Path.GetFileName(path);
					return asset;
				}
				if (systemTypeInstance == typeof(TextAsset))
					return null;
				// Asked without a type, a missing asset's type comes from the program's folders (prefabs, music and
				// sounds); anything else is absent (null), as the program expects of data that is not there.
				systemTypeInstance = File.Exists(LayoutFile(path)) ? typeof(GameObject) : TypeFromFolders(path);
				if (systemTypeInstance == null)
					return null;
			}
			return Placeholder(path, systemTypeInstance);
		}

		private static string LayoutFile(string path)
		{
			return Path.Combine(Root, path.Replace('\\', '/') + ".layout");
		}

		private static Type TypeFromFolders(string path)
		{
			foreach (string folder in path.Split('/'))
			{
				if (folder == "Prefabs")
					return typeof(GameObject);
				if (folder == "Music" || folder == "Sounds")
					return typeof(AudioClip);
			}
			return null;
		}

		// A blank asset of the asked type, one per path and type (a prefab is a GameObject template that Instantiate copies);
		// a prefab with a layout (path.layout) is built from it, once.
		private static Object Placeholder(string path, Type type)
		{
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
				return null;
			string key = type.FullName + ":" + path;
			Object asset;
			if (s_placeholders.TryGetValue(key, out asset) && asset)
				return asset;
			string name = Path.GetFileName(path);
			string layout = LayoutFile(path);
			if ((type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && File.Exists(layout))
			{
				GameObject template;
				if (!s_prefabs.TryGetValue(path, out template) || !template)
				{
					template = Layout.Read(layout).BuildAsset();
					s_prefabs[path] = template;
				}
				asset = type == typeof(GameObject) ? (Object)template : template.FindComponent(type);
			}
			else if (type == typeof(GameObject))
			{
				GameObject template = new GameObject(name, true);
				template.m_isArt = true;
				asset = template;
			}
			else if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject template = new GameObject(name, true);
				template.m_isArt = true;
				asset = template.AddComponent(type);
			}
			else
			{
				asset = EngineLoop.NewBlankAsset(type);
				asset.name = name;
			}
			s_placeholders[key] = asset;
			return asset;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return LoadAsync(path, typeof(Object));
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest request = new ResourceRequest();
			request.m_asset = Load(path, type);
			request.m_doneAfterFrame = Time.frameCount;
			return request;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.m_isDone = true;
			return op;
		}

		internal static void Reset()
		{
			s_placeholders.Clear();
			s_prefabs.Clear();
		}
	}
}
