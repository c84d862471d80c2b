/*
 * Routes events between the MatchingEnds game and its scene. Answer results go to the game, and
 * the scene is asked to animate an answer when an AnimateAnswer event arrives. The scene's report
 * that the animation finished goes back to the game. HandleCustomEvent picks a handler by the
 * event's type string and ignores any type it does not list.
 */
using System;
using UnityEngine;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class MatchingEndsMediator : GameMediator
{
	public MatchingEndsMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{

	}
	


	/// <summary>
	/// Only the flag true reaches the game; the event's contents are not read.
	/// </summary>
	private void HandleCorrectAnswer (global::ZENLALIA.Model.Events.CorrectAnswer _event)
	{
		GetMinigame<MatchingEndsGame> ().AnswerSelected (true);
	}



	private void HandleWrongAnswer (global::ZENLALIA.Model.Events.WrongAnswer _event)
	{
		GetMinigame<MatchingEndsGame> ().AnswerSelected (false);
	}

	/// <summary>
	/// The index, correctness and sound flag pass to the scene unchanged.
	/// </summary>
	private void HandleAnimateAnswer (global::ZENLALIA.Model.Events.AnimateAnswer _event)
	{
		GetScene<MatchingEndsScene> ().AnimateAnswer (_event.Index, _event.Correct, _event.WithSound);
	}

	private void HandleAnswerAnimated (global::ZENLALIA.Model.Events.AnswerAnimated _event)
	{
		GetMinigame<MatchingEndsGame> ().AnswerAnimated (_event.Index, _event.Correct);
	}

	

	#region implemented abstract members of EventDispatcher

	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		
		// Each match casts with as, so the handler gets null if the object is not of the named
		// class.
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
