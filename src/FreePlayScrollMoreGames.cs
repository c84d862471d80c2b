/*
 * A tile with a fixed "more_games" id. Its Setup stores nothing, so Refresh only reselects the
 * frame.
 */
using ZENLALIA;
using ValleRia.Core;
using ValleRia.Actions;
using UnityEngine;

public class FreePlayScrollMoreGames : FreePlayScrollItem {

	public override string GameID {
		get {
			return "more_games";
		}
	}

	public override void Setup (string gameId) {
		
	}
	
	public override void Refresh() {
		SetFrame();
	}

	void OnDestroy() {
	}
}
