/*
 * Forwards vector multi-touch positions to the WhatHasChanged game. Grid correct answers go to the
 * scene by row and column.
 */
using UnityEngine;
using System.Collections.Generic;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class WhatHasChangedMediator : GameMediator
{
	public WhatHasChangedMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{
		
	}
	

	private void HandleWhatHasChangedMultiTouch (global::ZENLALIA.Model.Events.VectorMultiTouch _event)
	{
		// Positions arrive as null if TouchPositions is not a List<Vector2>.
		GetMinigame<WhatHasChangedGame> ().TouchAtLocations (_event.TouchPositions as List<Vector2>);
	}

	private void HandleWhatHasChangedCorrectAnswer (global::ZENLALIA.Model.Events.GridCorrectAnswer _event)
	{
		GetScene<WhatHasChangedScene> ().DisplayCorrectTouchAt (_event.Row, _event.Column);
	}


	#region implemented abstract members of EventDispatcher

	/// <summary>
	/// Only these two type strings are handled; a grid wrong answer or anything else is dropped.
	/// </summary>
	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "VectorMultiTouch") {
			HandleWhatHasChangedMultiTouch (_event as VectorMultiTouch);
		} else if (_event.type == "GridCorrectAnswer") {
			HandleWhatHasChangedCorrectAnswer (_event as GridCorrectAnswer);
		}
	}
	#endregion
}
