/*
 * Navigates scenes by name, going back or pushing and popping, and forwards events to the current
 * scene while it dispatches events of its own.
 */
using ValleRia.Events;
using System;

namespace ValleRia.Scenes
{
	public interface ISceneManager : IEventDispatcher
	{
		IScene CurrentScene { get; }
		string PreviousLevelName { get; }

		void GoToScene( string _sceneName, Action _callback = null );
		void GoToPreviousScene();
		void PushScene( string _sceneName, Action _callback = null );
		void PopScene( Action _callback );

		void DispatchEventToCurrentScene( Event _event );
	}
}
