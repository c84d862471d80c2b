/*
 * Sends single touches to the SizeMatters game by index. It sends delayed-touch events to the
 * scene with their Touched value. Other event types are ignored.
 */
using System;
using UnityEngine;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class SizeMattersMediator : GameMediator
{
	public SizeMattersMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{
		
	}


	private void HandleSingleTouch (ZENLALIA.Events.SingleTouch _event)
	{
		GetMinigame<SizeMattersGame> ().ManageTouchAt (_event.Index);
	}



	private void HandleSizeMattersDelayedTouch (global::ZENLALIA.Model.Events.DelayedTouch _event)
	{
		// Touched is passed through unchanged for the scene to act on after its delay.
		GetScene<SizeMattersScene> ().ManageTouchWithDelay (_event.Touched);
	}



	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "SingleTouch") {
			HandleSingleTouch (_event as SingleTouch);
		} else if (_event.type == "DelayedTouch") {
			HandleSizeMattersDelayedTouch (_event as DelayedTouch);
		}
	}
	#endregion
}
