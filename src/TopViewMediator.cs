/*
 * Sends single touches to the TopView game by index, and delayed touches to the scene. Other types
 * are ignored.
 */
using System;
using UnityEngine;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class TopViewMediator : GameMediator
{
	public TopViewMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{
		
	}
	
	private void HandleSingleTouch (ZENLALIA.Events.SingleTouch _event)
	{
		GetMinigame<TopViewGame> ().ManageTouchAt(_event.Index);
	}

	private void HandleTopViewDelayedTouch (global::ZENLALIA.Model.Events.DelayedTouch _event)
	{
		// Uses the base GameScene type, so ManageTouchWithDelay is found on any scene without a
		// cast to a TopView-specific class.
		GetScene<GameScene> ().ManageTouchWithDelay (_event.Touched);
	}

	

	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "SingleTouch") {
			HandleSingleTouch (_event as SingleTouch);
		} else if (_event.type == "DelayedTouch") {
			HandleTopViewDelayedTouch (_event as DelayedTouch);
		}
	}
	#endregion
}
