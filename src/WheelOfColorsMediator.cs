/*
 * Links the WheelOfColors game and scene. Answer results hand their index to the game. Light,
 * before-insane and insane-wrong-answer events drive the scene. Unlisted types are ignored.
 */
using System;
using UnityEngine;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class WheelOfColorsMediator : GameMediator
{
	public WheelOfColorsMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{
		
	}
	


	private void HandleCorrectAnswer (global::ZENLALIA.Model.Events.CorrectAnswer _event)
	{
		GetMinigame<WheelOfColorsGame> ().AnswerSelected (_event.Index);
	}



	private void HandleWrongAnswer (global::ZENLALIA.Model.Events.WrongAnswer _event)
	{
		// The same call as the correct case, so the game gets only the index.
		GetMinigame<WheelOfColorsGame> ().AnswerSelected (_event.Index);
	}

	private void HandleSetLight (global::ZENLALIA.Model.Events.SetLight _event)
	{
		// Enable switches the light on or off as given.
		GetScene<WheelOfColorsScene> ().ShowLight (_event.Enable);
	}

	private void HandleBeforeInsane (){
		// Takes no event argument; the BeforeInsane type string alone triggers it.
		GetScene<WheelOfColorsScene> ().OnBeforeInsane ();

	}

	private void HandleInsaneWrongAnswer (global::ZENLALIA.Model.Events.InsaneWrongAnswer _event){
		// The event's fields are not read.
		GetScene<WheelOfColorsScene> ().OnInsaneRoundWrong ();
	}


	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "CorrectAnswer") {
			HandleCorrectAnswer (_event as CorrectAnswer);
		} else if (_event.type == "WrongAnswer") {
			HandleWrongAnswer (_event as WrongAnswer);
		} else if (_event.type == "SetLight") {
			HandleSetLight (_event as SetLight);
		} else if (_event.type == "BeforeInsane") {
			HandleBeforeInsane ();
		} else if (_event.type == "InsaneWrongAnswer") {
			HandleInsaneWrongAnswer (_event as InsaneWrongAnswer);
		}
	}
	#endregion
}
