/*
 * Maps scene names to root object names through a dictionary filled by chained Add calls. Levels
 * with no mapping resolve to the default root name, which can be null. The reverse lookup scans
 * the values and returns the key of the first match, or the input unchanged if none matches.
 */
using System.Collections.Generic;

namespace ValleRia.Unity.Scenes
{
	public class MappedSceneNameProvider : ISceneNameProvider
	{
		private Dictionary<string, string> m_map;
		private string m_defaultRootName;

		public MappedSceneNameProvider(string _defaultRootName = null)
		{
			m_map = new Dictionary<string, string>();
			m_defaultRootName = _defaultRootName;
		}
		
		public MappedSceneNameProvider Add(string _sceneName, string _sceneRootName)
		{
			// Uses indexer assignment, so adding a scene name that is already mapped replaces its
			// root name instead of throwing.
			m_map[_sceneName] = _sceneRootName;
			return this;
		}

		public string LevelToGameObject(string _levelName)
		{
			string rootName;
			if(m_map.TryGetValue(_levelName, out rootName))
			{
				return rootName;
			}
			else
			{
				return m_defaultRootName;
			}
		}
		
		public string GameObjectToLevel (string _gameObjectName)
		{
			foreach(var entry in m_map)
			{
				if(entry.Value.Equals(_gameObjectName))
				{
					return entry.Key;
				}
			}
			return _gameObjectName;
		}
	}
}
