/*
 * Connects the SculptAway game and scene. Touch positions go to the game, and grid hits or misses
 * go to the scene by row and column. A fade-in start makes the game update its tiles including bad
 * pieces. A tiles-updated event makes the scene refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class SculptAwayMediator : GameMediator
{
	public SculptAwayMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{

	}



	

	private void HandleSculptMultiTouch(global::ZENLALIA.Model.Events.VectorMultiTouch _event){
		// With as, a TouchPositions that is not a List<Vector2> reaches the game as null instead
		// of throwing.
		GetMinigame<SculptGame> ().TouchAtPositions (_event.TouchPositions as List<Vector2>);
	}

	private void HandleSculptCorrectAnswer(global::ZENLALIA.Model.Events.GridCorrectAnswer _event){
		// Row and column are forwarded unchanged; the scene marks that cell as correct.
		GetScene<SculptScene> ().DisplayCorrectTouchAt(_event.Row, _event.Column);
	}


	private void HandleSculptWrongAnswer(global::ZENLALIA.Model.Events.GridWrongAnswer _event){
		GetScene<SculptScene> ().DisplayWrongTouchAt(_event.Row, _event.Column);
	}

	private void HandleSculptStartFadeIn(global::ZENLALIA.Model.Events.SculptAwayStartFadeIn _event){
		// The event's contents are unused; its arrival alone triggers the update.
		GetMinigame<SculptGame>().UpdateTileIncludingBadPieces();
	}

	private void HandleSculptTilesUpdated(global::ZENLALIA.Model.Events.SculptAwayTilesUpdated _event){
		// This is the scene-side follow-up once tiles have changed.
		GetScene<SculptScene>().OnTilesUpdated();
	}



	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "VectorMultiTouch") {
			HandleSculptMultiTouch (_event as VectorMultiTouch);
		} else if (_event.type == "GridCorrectAnswer") {
			HandleSculptCorrectAnswer (_event as GridCorrectAnswer);
		} else if (_event.type == "GridWrongAnswer") {
			HandleSculptWrongAnswer (_event as GridWrongAnswer);
		}else if (_event.type == "SculptAwayStartFadeIn") {
			HandleSculptStartFadeIn(_event as SculptAwayStartFadeIn);
		}else if (_event.type == "SculptAwayTilesUpdated") {
			HandleSculptTilesUpdated(_event as SculptAwayTilesUpdated);
		}
	}
}
