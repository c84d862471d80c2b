/*
 * Maps level names to the name of the root game object each level uses, and back.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Unity.Scenes
{
	public class SceneObjectNameProvider : ISceneNameProvider
	{
		private Dictionary<string, string> m_map = new Dictionary<string, string>();
		
		public SceneObjectNameProvider()
		{
			m_map["StartScene0"] = "Preloading";
			m_map["ChallengeMenuScene"] = "ChallengeMenuScene";
			m_map["ChallengeResultsScene"] = "ResultsScreenChallenge";
			m_map["FreePlayMenuScene"] = "Scene";
			m_map["FreePlayResultsScene"] = "ResultsScreenFreePlay";
			m_map["MainMenu"] = "UI Root";
			m_map["SettingsScene"] = "Scene";
			m_map["StoreScene"] = "MainScript";
			m_map["DevPanel"] = "UI Root";
			m_map["PerksPanel"] = "UI Root";
			
			m_map["Anagram"] = "Scene";
			m_map["ChaseTheNumbers"] = "Scene";
			m_map["Directions"] = "Scene";
			m_map["LabelIt"] = "Scene";
			m_map["LogicTiles"] = "Scene";
			m_map["MissingTiles"] = "Scene";
			m_map["ScrollingSilhouettes"] = "Scene";
			m_map["Sculpt"] = "Scene";
			m_map["SizeMatters"] = "Scene";
			m_map["SpeedMatch"] = "Scene";
			m_map["TopView"] = "Scene";
			m_map["WhatHasChanged"] = "Scene";
			m_map["WheelOfColors"] = "Scene";
			m_map["WordLength"] = "Scene";
			m_map["ScrambledWords"] = "Scene";
			m_map["Solo"] = "Scene";
			m_map["MatchingEnds"] = "Scene";
		}
		
		/// <summary>
		/// Returns null for a level that isn't in the table rather than throwing.
		/// </summary>
		public string LevelToGameObject(string _levelName)
		{
			if (m_map.ContainsKey(_levelName))
			{
				return m_map[_levelName];
			}
			
			return null;
		}
		
		/// <summary>
		/// The reverse lookup scans every entry and returns the first key whose value matches. Many
		/// levels share a value: "Scene" is used by FreePlayMenuScene, SettingsScene and all
		/// minigames, and "UI Root" by MainMenu, DevPanel and PerksPanel. For those, the key
		/// returned depends on dictionary enumeration order. Unknown names give null.
		/// </summary>
		public string GameObjectToLevel(string _gameObjectName)
		{
			foreach (KeyValuePair<string, string> pair in m_map)
			{
				if (pair.Value.Equals(_gameObjectName))
				{
					return pair.Key;
				}
			}
			
			return null;
		}
	}
}
