/*
 * Forwards multi-touch positions to the Solo game and ignores every other event type.
 */
using UnityEngine;
using System.Collections.Generic;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class SoloMediator : GameMediator
{
	public SoloMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{
		
	}
		

	private void HandleMultiTouch (global::ZENLALIA.Model.Events.VectorMultiTouch _event)
	{
		// Positions that are not a List<Vector2> arrive as null because of as.
		GetMinigame<SoloGame> ().TouchAtLocations (_event.TouchPositions as List<Vector2>);
	}



	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "VectorMultiTouch") {
			HandleMultiTouch (_event as VectorMultiTouch);
		}
	}
	#endregion
}
