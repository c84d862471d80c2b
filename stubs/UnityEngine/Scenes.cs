// Stand-in for the Unity engine: scenes, loaded from the table that EngineLoop.RegisterScene fills.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		private readonly int m_Handle;
		private readonly string m_Name;

		internal Scene(int handle, string name)
		{
			m_Handle = handle;
			m_Name = name;
		}

		internal int handle { get { return m_Handle; } }

		public string name { get { return m_Name; } }

	}

	public class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return EngineLoop.ActiveScene;
		}

		/// <summary>Null for a scene that is not in the table (logged), as the engine does for a scene not in the build.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return EngineLoop.RequestLoad(sceneName, mode);
		}
	}
}
