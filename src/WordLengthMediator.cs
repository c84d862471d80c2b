/*
 * Sends single-touch indices to the WordLength game as player input. Keycode updates go to the
 * scene. Other event types are ignored.
 */
using System;
using UnityEngine;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class WordLengthMediator : GameMediator
{
	public WordLengthMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{



	}

	

	private void HandleSingleTouch (ZENLALIA.Events.SingleTouch _event)
	{
		// The index is passed with no check here.
		GetMinigame<WordLengthGame> ().GotPlayerInput (_event.Index);
	}

	private void HandleWordLengthKeycodesUpdate (global::ZENLALIA.Model.Events.WordLengthKeycodesUpdated _event)
	{
		// Both the new codes and the single code go to the scene in that order.
		GetScene<WordLengthScene> ().OnKeycodesUpdated (_event.NewCodes, _event.Code);
	}


	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "SingleTouch") {
			HandleSingleTouch (_event as SingleTouch);
		} else if (_event.type == "WordLengthKeycodesUpdated") {
			HandleWordLengthKeycodesUpdate (_event as WordLengthKeycodesUpdated);
		}
	}
	#endregion
}
