/*
 * Connects the MissingTiles game and scene. A single touch goes to the game by button index.
 * Correct and wrong answer events come back to the scene to show feedback at the index they carry.
 * HandleCustomEvent chooses by type string and drops other types.
 */
using System;
using UnityEngine;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

/// <summary>
/// Events of other types reach no handler.
/// </summary>
public class MissingTilesMediator : GameMediator
{
	public MissingTilesMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{
		
	}


	private void HandleSingleTouch (ZENLALIA.Events.SingleTouch _event)
	{
		// The touched index goes to the game with no range check here.
		GetMinigame<MissingTilesGame> ().TouchAtButtonIndex (_event.Index);
	}

	private void HandleCorrectAnswer (global::ZENLALIA.Model.Events.CorrectAnswer _event)
	{
		GetScene<MissingTilesScene> ().DisplayCorrecTouchAt (_event.Index);
	}


	private void HandleWrongAnswer (global::ZENLALIA.Model.Events.WrongAnswer _event)
	{
		GetScene<MissingTilesScene> ().DisplayWrongTouchAt (_event.Index);
	}



	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "SingleTouch") {
			HandleSingleTouch (_event as SingleTouch);
		} else if (_event.type == "CorrectAnswer") {
			HandleCorrectAnswer (_event as CorrectAnswer);
		} else if (_event.type == "WrongAnswer") {
			HandleWrongAnswer (_event as WrongAnswer);
		}
	}
	#endregion
}
