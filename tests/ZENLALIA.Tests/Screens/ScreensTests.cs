using System;
using System.IO;
using NUnit.Framework;
using static ZENLALIA.Tests.PlayerProcess;

namespace ZENLALIA.Tests.Screens
{
	/// <summary>
	/// Opens and uses screens as a user does (PlayerProcess), on the layouts that the program loads.
	/// </summary>
	[TestFixture]
	[Parallelizable(ParallelScope.Children)]
	public class ScreensTests
	{
		private const string PlayButton = "UI Root/Panel/panel_back_clip/panel_back/buttons-grid/btn-play";
		private const string QuickGameButton = "UI Root/panel_front/panel_container/buttons-grid/btn-quick_game";

		[Test]
		public void TheTutorialOverlayLeadsAFirstPlayerToTheQuickGame()
		{
			// The play button waits for Sprocket's first greeting.
			string output = RunPlayer("wait 15", PlayButton, "wait 4",
				"UI Root/SemiTransparentOverlay/top/widget", "UI Root/SemiTransparentOverlay/bottom/widget", "UI Root/TutorialHand/hand",
				QuickGameButton, "wait 10",
				"UI Root/Scene/SemiTransparentOverlay/left/widget", "UI Root/Scene/TutorialHand/tap");

			AssertInOrder(output, "player: scene ready: MainMenu", "player: tap " + PlayButton,
				"player: tap UI Root/SemiTransparentOverlay/top/widget", "player: tap UI Root/SemiTransparentOverlay/bottom/widget",
				"player: tap UI Root/TutorialHand/hand", "player: tap " + QuickGameButton,
				"player: scene ready: FreePlayMenuScene", "player: tap UI Root/Scene/SemiTransparentOverlay/left/widget",
				"player: tap UI Root/Scene/TutorialHand/tap");
		}

		[Test]
		public void AGameEndsOnItsResultsWhoseShareDuplicatorAndBackButtonsAnswer()
		{
			const string Card = "UI Root/Scene/scrollView/scrollGrid/Solo";
			const string Play = "UI Root/Scene/MinigameInstructions/ButtonPlay/play_btn_cont/play_btn";
			const string ResultsBack = "UI Root/ResultsScreenFreePlay/Buttons/ButtonBack/Arrow";
			const string Share = "UI Root/ResultsScreenFreePlay/common-results/btn-fb";
			const string Duplicator = "UI Root/ResultsScreenFreePlay/common-results/btn-duplicator";
			const string Cancel = "UI Root/ResultsScreenFreePlay/GenericPanel/panel-frame/panel-contents-grid/buttons-container/confirmation/no";
			// The first game (the tutorial's) runs out of time after its countdown and its minute. Nobody is signed in
			// to share; the back key closes the tokens shop.
			string output = RunPlayer("wait 15", PlayButton, "wait 4", QuickGameButton, "wait 10", Card, "wait 12", Play, "wait 80",
				Share, "wait 4", Cancel, Duplicator, "wait 4", "back", "wait 2",
				ResultsBack, "wait 10", "UI Root/Scene/ButtonBack", "wait 8");

			AssertInOrder(output, "player: tap " + Play, "player: scene ready: Solo", "player: scene ready: FreePlayResultsScene",
				"player: tap " + Share, "FB Share Finished. Result: Failure", "player: tap " + Cancel,
				"player: tap " + Duplicator, "GenericPanelMgr added <color=#ffffff>TokensPanel",
				"player: tap " + ResultsBack, "player: scene ready: FreePlayMenuScene", "player: tap UI Root/Scene/ButtonBack",
				"player: scene ready: MainMenu");
		}
	}
}
