/*
 * Three yes/no decisions: show instructions in pause, show them in game, or enable the in-game
 * tutorial.
 */
using UnityEngine;

namespace ZENLALIA 
{
	public interface IGameHelpDecisionMaker
	{
		bool ShouldShowInstructionsInPause();
		bool ShouldEnableInGameTutorial();
		bool ShouldShowInstructionsInGame();
	}
}
