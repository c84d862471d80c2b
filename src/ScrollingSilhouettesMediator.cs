/*
 * Connects the ScrollingSilhouettes game and scene. Multi-touch item lists go to the game, and the
 * scene receives the full item set and per-item correct or wrong feedback. Pause and resume events
 * switch the scene's clock. A simulated correct move is passed to the game. Dispatch is by the
 * event's type string.
 */
using UnityEngine;
using System.Collections.Generic;
using Brimenex.Core;
using ZENLALIA.Model.Events;
using ZENLALIA.Events;
using ZENLALIA;

public class ScrollingSilhouettesMediator : GameMediator
{
	

	public ScrollingSilhouettesMediator (MiniGame _game, GameScene _scene) : base (_game, _scene)
	{


	}
	

	private void HandleScrollingSilhouettesMultiTouch (global::ZENLALIA.Model.Events.ScrollingSilhouettesMultiTouch _event)
	{
		// A direct cast: it throws InvalidCastException if Items holds another collection type,
		// rather than passing null.
		GetMinigame<ScrollingSilhouettesGame> ().TouchAtItems ((List<ScrollingItem>)_event.Items);
	}

	private void HandleCorrectItem(global::ZENLALIA.Model.Events.ScrollingSilhouettesCorrectItem _event){
		
		GetScene<ScrollingSilhouettesScene> ().ShowCorrectTouchOnItem (_event.Item);
	}
	private void HandleWrongItem(global::ZENLALIA.Model.Events.ScrollingSilhouettesWrongItem _event){
		GetScene<ScrollingSilhouettesScene> ().ShowWrongTouchOnItem (_event.Item);
	}

	/// <summary>
	/// GamePaused arrives here as false and GameResumed as true, and IsTimeRunning takes that
	/// value.
	/// </summary>
	private void HandleGameStateChanged(bool _resume){
		GetScene<ScrollingSilhouettesScene> ().IsTimeRunning = _resume;
	}

	private void HandleSetItems (global::ZENLALIA.Model.Events.ScrollingSilhouettesSetItems _event)
	{
		// AllItems must be a List<Item>, or this cast throws.
		GetScene<ScrollingSilhouettesScene> ().SetAllItems ((List<Item>)_event.AllItems);
	}

	private void HandleCorrectMoveSimulation(global::ZENLALIA.Model.Events.CorrectMoveSimulation _event){
		// Only the event's arrival matters; none of its fields are read.
		GetMinigame<ScrollingSilhouettesGame> ().OnSimulateCorrectAnswer ();

	}




	protected override void HandleCustomEvent (ValleRia.Events.Event _event)
	{
		if (_event.type == "ScrollingSilhouettesMultiTouch") {
			HandleScrollingSilhouettesMultiTouch (_event as ScrollingSilhouettesMultiTouch);
		} else if (_event.type == "ScrollingSilhouettesSetItems") {
			HandleSetItems (_event as ScrollingSilhouettesSetItems);
		} else if (_event.type == "ScrollingSilhouettesCorrectItem") {
			HandleCorrectItem (_event as ScrollingSilhouettesCorrectItem);
		} else if (_event.type == "ScrollingSilhouettesWrongItem") {
			HandleWrongItem (_event as ScrollingSilhouettesWrongItem);
		} else if (_event.type == "GamePaused") {
			HandleGameStateChanged (false);
		} else if (_event.type == "GameResumed") {
			HandleGameStateChanged (true);
		}else if (_event.type == "CorrectMoveSimulation") {
			HandleCorrectMoveSimulation (_event as CorrectMoveSimulation);
		}
	}
}
