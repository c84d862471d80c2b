/*
 * Routes events between the ScrambledWords game and its scene. Unlike a true/false flag, both
 * answer results hand only the event's index to the game. AnimateAnswer goes to the scene, and
 * AnswerAnimated returns the index and correctness to the game. Unlisted event types are ignored.
 */
using System;
using UnityEngine;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class ScrambledWordsMediator : GameMediator
{
	public ScrambledWordsMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{

	}
	


	private void HandleCorrectAnswer (global::ZENLALIA.Model.Events.CorrectAnswer _event)
	{
		GetMinigame<ScrambledWordsGame> ().AnswerSelected (_event.Index);
	}



	/// <summary>
	/// This is the same call as for a correct answer, so the game cannot tell from it which kind of
	/// event arrived.
	/// </summary>
	private void HandleWrongAnswer (global::ZENLALIA.Model.Events.WrongAnswer _event)
	{
		GetMinigame<ScrambledWordsGame> ().AnswerSelected (_event.Index);
	}

	private void HandleAnimateAnswer (global::ZENLALIA.Model.Events.AnimateAnswer _event)
	{
		GetScene<ScrambledWordsScene> ().AnimateAnswer (_event.Index, _event.Correct, _event.WithSound);
	}

	private void HandleAnswerAnimated (global::ZENLALIA.Model.Events.AnswerAnimated _event)
	{
		GetMinigame<ScrambledWordsGame> ().AnswerAnimated (_event.Index, _event.Correct);
	}

	

	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		
		if (_event.type == "CorrectAnswer") {
			HandleCorrectAnswer (_event as CorrectAnswer);
		} else if (_event.type == "WrongAnswer") {
			HandleWrongAnswer (_event as WrongAnswer);
		} else if (_event.type == "AnimateAnswer") {
			HandleAnimateAnswer (_event as AnimateAnswer);
		} else if (_event.type == "AnswerAnimated") {
			HandleAnswerAnimated (_event as AnswerAnimated);
		}
	}


	#endregion


}
