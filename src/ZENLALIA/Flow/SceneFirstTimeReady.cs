/*
 * Event object with a fixed identifier that carries a scene name, set once at construction and
 * read back through its property.
 */
using UnityEngine;

using ValleRia.Events;

namespace ZENLALIA.Flow {
    public class SceneFirstTimeReady : Event {
		
		public const string EVENT_ID = "SceneFirstTimeReady";

        private string m_sceneName;

        public SceneFirstTimeReady(string _sceneName)
            : base(EVENT_ID)
        {
            m_sceneName = _sceneName;
        }

        public string SceneName {
            get { return m_sceneName; }
        }
	}


}
