/*
 * Lazily created singleton that wraps a SceneManager built with SceneObjectNameProvider and
 * forwards navigation and events to it. GoToScene adds cleanup beforehand and, once the switch
 * completes, a per-scene visit count and an analytics report. The push, pop and previous-scene
 * paths forward directly without either.
 */
using System;
using UnityEngine;
using ValleRia.Unity.Scenes;
using ValleRia.Logging;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Scenes;
using ZENLALIA.Flow;

using Event = ValleRia.Events.Event;

namespace ZENLALIA.Scenes
{
	public class Scenes : ISceneManager, IEventReceiver, IEventDispatcher
	{	
		private static Scenes m_instance;
		private SceneManager m_sceneManager;
		/// <summary>
		/// Visit counts keyed by scene name, updated only through GoToScene's completion callback.
		/// </summary>
		private Dictionary<string, int> m_countByScene;
		
		private Scenes()
		{
			m_sceneManager = new SceneManager(new SceneObjectNameProvider());
			m_countByScene = new Dictionary<string, int>();
		}
		
		public static Scenes Instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new Scenes();
				}
				
				return m_instance;
			}
		}
		
		public string CurrentLevelName
		{
			get
			{
				return m_sceneManager.CurrentLevelName;
			}
		}
		
		public string PreviousLevelName
		{
			get
			{
				return m_sceneManager.PreviousLevelName;
			}
		}

		public IScene CurrentScene
		{
			get
			{
				return m_sceneManager.CurrentScene;
			}
		}

		public void GoToScene(string _sceneName, System.Action _callback = null)
		{
			// The tutorial hand, the tutorial sprocket and all generic panels are cleared before
			// the switch begins.
			TutorialHandActionFactory.GetHideHandInstantly(null).Execute();
			SprocketActionFactory.CreateHideTutorialSprocketInstantly().Execute();
			GenericPanelMgr.ForceRemoveAll();

			// Inside the completion callback the count is raised before the caller's callback
			// runs, so GetVisitCount there already includes this visit. Analytics gets the pretty
			// name afterwards.
			m_sceneManager.GoToScene(_sceneName, () => {
				IncreaseVisitCount(_sceneName);
				
				if (_callback != null)
				{
					_callback();
				}
				
				ZENLALIAAnalytics.instance.SceneOpened(LevelName.GetPrettyName(_sceneName));
			});
		}

		public void GoToPreviousScene()
		{
			m_sceneManager.GoToPreviousScene();
		}
		
		public void PushScene(string _sceneName, System.Action _callback = null)
		{
			m_sceneManager.PushScene(_sceneName, _callback);
		}
		
		public void PopScene(System.Action _callback = null)
		{
			m_sceneManager.PopScene(_callback);
		}
		
		public void DispatchEventToCurrentScene(Event _event)
		{
			m_sceneManager.DispatchEventToCurrentScene(_event);
		}
		
		void IncreaseVisitCount(string _sceneName)
		{
			int count;
			
			// The first visit seeds 0 and the increment makes it 1; a later visit to the same name
			// goes from 1 to 2.
			if (m_countByScene.TryGetValue(_sceneName, out count) == false)
			{
				m_countByScene[_sceneName] = 0;
			}
			
			m_countByScene[_sceneName]++;
		}
		
		public int GetVisitCount(string _sceneName)
		{
			int count;
			
			// Scenes never entered through GoToScene report 0.
			if (m_countByScene.TryGetValue(_sceneName, out count))
			{
				return count;
			}
			
			return 0;
		}
		
		#region IEventDispatcher
		
		/// <summary>
		/// Listener registration and dispatch all delegate to the wrapped manager.
		/// </summary>
		public virtual void AddListener(IEventReceiver _listener)
		{
			m_sceneManager.AddListener(_listener);
		}

		public virtual void AddListener(IEventReceiver _listener, int _priority)
		{
			m_sceneManager.AddListener(_listener, _priority);
		}

		public virtual void RemoveListener(IEventReceiver _listener)
		{
			m_sceneManager.RemoveListener(_listener);
		}

		public virtual bool HasListener(IEventReceiver _listener)
		{
			return m_sceneManager.HasListener(_listener);
		}

		public virtual void DispatchEvent(Event _event)
		{
			m_sceneManager.DispatchEvent(_event);
		}
		
		#endregion
		
		#region IEventReceiver
		
		virtual public void notify(Event _ev)
		{
			m_sceneManager.notify(_ev);
		}
		
		#endregion
	}
}
