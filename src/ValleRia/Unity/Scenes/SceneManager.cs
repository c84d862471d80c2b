/*
 * Loads Unity scenes in coroutines that run on a hidden, persistent GameObject. It finds each
 * scene's IScene component on the scene's root object and passes that scene's events on to its own
 * listeners. GoToScene replaces the whole scene and records the level it left. PushScene loads a
 * scene additively and stacks the disabled current scene so PopScene can enable it again. After
 * each load the manager gets the root name from the name provider, calls Ready, subscribes itself
 * to the scene, dispatches SceneReady and then runs the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ValleRia.Unity.Scenes;
using UnityEngine;
using UnitySceneManager=UnityEngine.SceneManagement.SceneManager;
using Event = ValleRia.Events.Event;
using ValleRia.Events;
using ValleRia.Scenes;

namespace ValleRia.Unity.Scenes
{
	public class SceneManager : EventDispatcher, ISceneManager 
	{
		#region Private Fields

		private IScene m_currentScene;
		private string m_currentLevelName;
		private Action m_callback;
		private Action m_pushedCallback;

		private ISceneNameProvider m_nameProvider;

		private MonoBehaviour m_monoBehaviour;

		/// <summary>
		/// Levels left by GoToScene, most recent last. The first entry is null, because
		/// m_currentLevelName starts unset.
		/// </summary>
		private List<string> m_previousLevels = new List<string>();
		private Stack<IScene> m_pushedScenes = new Stack<IScene>();

		#endregion
		#region Constructor

		public SceneManager() : this(new IdentitySceneNameProvider(), "UnitySceneManager"){

		}

		public SceneManager(ISceneNameProvider _sceneNameProvider) : this(_sceneNameProvider, "UnitySceneManager") {
		}

		public SceneManager(ISceneNameProvider _sceneNameProvider, string _mgrName) {
			m_nameProvider = _sceneNameProvider;
			var obj = new GameObject(_mgrName);
			// Dummy exists only to run coroutines. DontDestroyOnLoad keeps it alive through a
			// single-mode load, which ChangeScene needs, since that load would otherwise destroy
			// the object running it.
			m_monoBehaviour = obj.AddComponent<Dummy>();
			MonoBehaviour.DontDestroyOnLoad(obj);
		}
		
		private class Dummy : MonoBehaviour
		{
		}

		#endregion
		#region Public Methods

		public void SetNameProvider(ISceneNameProvider _provider)
		{
			m_nameProvider = _provider;
		}

		#endregion
		#region ISceneManager

		public IScene CurrentScene { get { return m_currentScene; } }
		public string CurrentLevelName { get { return m_currentLevelName; } }
		public string PreviousLevelName { get { return m_previousLevels.Count > 0 ? m_previousLevels[m_previousLevels.Count - 1] : null; } }
		
		public void GoToScene(string _levelName, Action _callback = null)
		{
			// Asking for the level that is already current does nothing, and the callback is not
			// run.
			if (m_currentLevelName == _levelName) {
				return;
			}
			// A full scene change throws away the pushed-scene stack, so a later PopScene has
			// nothing to restore.
			m_pushedScenes.Clear ();
			m_previousLevels.Add (m_currentLevelName);
			m_currentLevelName = _levelName;
			// Only one pending callback is kept. Calling GoToScene again before the first load
			// finishes overwrites it.
			m_callback = _callback;

			
			m_monoBehaviour.StartCoroutine(ChangeScene(_levelName));
		}
		
		/// <summary>
		/// The last entry is not removed. For example, after A and then B the list is [null, A].
		/// Going back loads A and appends B, so a second call returns to B.
		/// </summary>
		public void GoToPreviousScene()
		{
			if (m_previousLevels.Count > 0)
			{
				string levelName = m_previousLevels[m_previousLevels.Count - 1];
				if (levelName != null) {
					GoToScene(levelName);
				}
			}
		}

		public void PushScene(string _levelName, Action _callback = null)
		{
			// With no current scene nothing is pushed, so the matching PopScene only runs the
			// callback.
			if (this.m_currentScene != null) {
				this.m_currentScene.Disable ();
				this.m_pushedScenes.Push (m_currentScene);
			}
			this.m_pushedCallback = _callback;
			m_monoBehaviour.StartCoroutine(AddScene(_levelName));
		}

		/// <summary>
		/// Cleans up the current scene without unloading any Unity scene, then enables and
		/// resubscribes to the most recently pushed scene. The callback runs straight away, even
		/// when the stack is empty.
		/// </summary>
		public void PopScene(Action _callback)
		{
			if(this.m_currentScene != null) {
				this.m_currentScene.Cleanup ();
			}
			if(this.m_pushedScenes.Count > 0) {
				IScene newScene = this.m_pushedScenes.Pop();
				newScene.Enable();
				newScene.AddListener(this);
				this.m_currentScene = newScene;
			}
			if (null != _callback) {
				_callback();
			}
		}
		
		public void DispatchEventToCurrentScene(Event _event)
		{
			if (m_currentScene == null) {
				return;
			}
			this.m_currentScene.notify(_event);
		}


		private IEnumerator ChangeScene ( string _levelName ) {
			if (this.m_currentScene != null) {
				this.m_currentScene.RemoveListener (this);
			}
			var asyncLoad = UnitySceneManager.LoadSceneAsync ( _levelName );
			
			// Polls once per frame until Unity reports that the load is finished.
			while ( !asyncLoad.isDone )
			{
				yield return null;
			}
			
			var gameObjectName = m_nameProvider.LevelToGameObject(_levelName);
			if(this.m_currentScene != null) {
				this.m_currentScene.RemoveListener (this);
			}
			// GameObject.Find returns null when no active object has that name, so a name provider
			// that gives the wrong root name makes this line throw.
			m_currentScene = (IScene)GameObject.Find(gameObjectName).GetComponent(typeof(IScene));
			m_currentScene.Ready();
			m_currentScene.AddListener(this);
			this.DispatchEvent(new SceneReady(_levelName));
			if(null != m_callback)
			{
				m_callback();
			}
		}

		private IEnumerator AddScene ( string _levelName ) {
			if (this.m_currentScene != null) {
				this.m_currentScene.RemoveListener (this);
			}
			// Yielding the AsyncOperation resumes the coroutine once the additive load has
			// finished.
			yield return UnitySceneManager.LoadSceneAsync (_levelName, UnityEngine.SceneManagement.LoadSceneMode.Additive); 
			var gameObjectName = this.m_nameProvider.LevelToGameObject (_levelName);
			if(this.m_currentScene != null) {
				this.m_currentScene.RemoveListener (this);
			}
			this.m_currentScene = (IScene)GameObject.Find(gameObjectName).GetComponent(typeof(IScene));
			this.m_currentScene.Ready();
			this.m_currentScene.AddListener(this);
			this.DispatchEvent(new SceneReady(_levelName));
			if (null != this.m_pushedCallback) {
				this.m_pushedCallback();
			}
		}

    	/// <summary>
    	/// Called by the subscribed current scene. It dispatches that scene's events again to this
    	/// manager's own listeners.
    	/// </summary>
    	public virtual void notify(Event _ev) {
			DispatchEvent(_ev); 
    	}

		#endregion
		
	}
}
