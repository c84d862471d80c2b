/*
 * Event with the fixed id SceneReady that carries the name of the level whose scene was loaded.
 */
using ValleRia.Events;
namespace ValleRia.Scenes
{
	public class SceneReady : Event
	{
		public const string EVENT_ID = "SceneReady";
		
		private string m_sceneName;
		
		public SceneReady(string _sceneName) : base (EVENT_ID)
		{
			m_sceneName = _sceneName;
		}
		
		public string SceneName
		{
			get { return m_sceneName; }
		}
	}
}
