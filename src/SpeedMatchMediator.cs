/*
 * Links the SpeedMatch game and scene. Single and multi touches go to the game. Correct,
 * sound-marked correct and wrong answers go to the scene by index. Pause and resume events set the
 * scene's IsTimeRunning.
 */
using System;
using UnityEngine;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class SpeedMatchMediator : GameMediator
{
	public SpeedMatchMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{
		
	}
	

	private void HandleSingleTouch (ZENLALIA.Events.SingleTouch _event)
	{
		GetMinigame<SpeedMatchGame> ().ManageTouchAt (_event.Index);
	}

	private void HandleMultiTouch (global::ZENLALIA.Events.MultiTouch _event)
	{
		// Indices are handed over as-is, with no cast, unlike the vector multi-touch handlers.
		GetMinigame<SpeedMatchGame> ().TouchAtLocations (_event.Indices);
	}


	private void HandleCorrectAnswer (global::ZENLALIA.Model.Events.CorrectAnswer _event)
	{
		GetScene<SpeedMatchScene> ().DisplayCorrectTouchAt (_event.Index);
	}

	private void HandleCorrectAnswerWithSound (global::ZENLALIA.Model.Events.CorrectAnswerWithSound _event)
	{
		// A separate scene call from DisplayCorrectTouchAt, chosen only by the
		// CorrectAnswerWithSound type string.
		GetScene<SpeedMatchScene> ().DisplayCorrectTouchWithSoundAt (_event.Index);
	}


	private void HandleWrongAnswer (global::ZENLALIA.Model.Events.WrongAnswer _event)
	{
		GetScene<SpeedMatchScene> ().DisplayWrongTouchAt (_event.Index);
	}

	private void HandleGameStateChanged(bool _resume){
		// Receives false for GamePaused and true for GameResumed.
		GetScene<SpeedMatchScene> ().IsTimeRunning = _resume;
	}


	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "SingleTouch") {
			HandleSingleTouch (_event as SingleTouch);
		} else if (_event.type == "MultiTouch") {
			HandleMultiTouch (_event as MultiTouch);
		} else if (_event.type == "CorrectAnswer") {
			HandleCorrectAnswer (_event as CorrectAnswer);
		} else if (_event.type == "WrongAnswer") {
			HandleWrongAnswer (_event as WrongAnswer);
		} else if (_event.type == "GamePaused") {
			HandleGameStateChanged (false);
		} else if (_event.type == "GameResumed") {
			HandleGameStateChanged (true);
		} else if (_event.type == "CorrectAnswerWithSound") {
			HandleCorrectAnswerWithSound (_event as CorrectAnswerWithSound);
		}
	}
	#endregion
}
