/*
 * Becomes ready on the first SceneReady event whose scene name equals the given one. It listens on
 * the dispatcher from construction and stops at that match, so m_ready never goes back to false.
 */
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Scenes;

namespace ZENLALIA.Data
{
	/// <summary>
	/// Ready once the scene manager reports the named scene as ready.
	/// </summary>
	public class SceneReadyTrigger : ITrigger, IEventReceiver
	{
		private string m_sceneName;
		private IEventDispatcher m_dispatcher;
		private bool m_ready;

		public SceneReadyTrigger(string _sceneName, IEventDispatcher _dispatcher)
		{
			m_sceneName = _sceneName;
			m_dispatcher = _dispatcher;
			// Listening starts here, so a SceneReady sent before construction is missed.
			m_dispatcher.AddListener(this);
		}

		public bool IsReady()
		{
			return m_ready;
		}

		public void notify(Event _event)
		{
			// The cast gives null for other event types, which are ignored like other scene names.
			SceneReady ev = _event as SceneReady;
			if (ev != null && ev.SceneName == m_sceneName)
			{
				m_ready = true;
				m_dispatcher.RemoveListener(this);
			}
		}
	}
}
