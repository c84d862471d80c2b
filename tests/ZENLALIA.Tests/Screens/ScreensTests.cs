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
		public void AGamePausesRestartsAndEndsOnItsResultsWhoseButtonsAnswerAndTheNextGameIsLeft()
		{
			const string Cards = "UI Root/Scene/scrollView/scrollGrid/";
			const string Play = "UI Root/Scene/MinigameInstructions/ButtonPlay/play_btn_cont/play_btn";
			const string Pause = "UI Root/topUI/Static/Pause";
			const string Menu = "UI Root/GameSceneHelper/inGameMenu/";
			const string ResultsBack = "UI Root/ResultsScreenFreePlay/Buttons/ButtonBack/Arrow";
			const string Share = "UI Root/ResultsScreenFreePlay/common-results/btn-fb";
			const string Duplicator = "UI Root/ResultsScreenFreePlay/common-results/btn-duplicator";
			const string Cancel = "UI Root/ResultsScreenFreePlay/GenericPanel/panel-frame/panel-contents-grid/buttons-container/confirmation/no";
			// The first game (the tutorial's) is paused and resumed, paused by the back key and restarted, and runs out of
			// time after its countdown and its minute. Nobody is signed in to share; the back key closes the tokens shop.
			// The second game is paused and left, after a no to the question.
			string output = RunPlayer("wait 15", PlayButton, "wait 4", QuickGameButton, "wait 10", Cards + "Solo", "wait 12", Play, "wait 8",
				Pause, "wait 1", Menu + "resume", "wait 2", "back", "wait 1", Menu + "restart", "wait 80",
				Share, "wait 4", Cancel, Duplicator, "wait 4", "back", "wait 2", ResultsBack, "wait 10",
				Cards + "SpeedMatch", "wait 12", Play, "wait 8", Pause, "wait 1", Menu + "exit", "show " + Menu + "confirmationPanel",
				Menu + "confirmationPanel/no", Menu + "exit", Menu + "confirmationPanel/yes", "wait 10", "UI Root/Scene/ButtonBack", "wait 8");

			AssertInOrder(output, "player: tap " + Play, "player: scene ready: Solo", "player: tap " + Pause, "player: tap " + Menu + "resume",
				"[ResumeGame]", "player: tap " + Menu + "restart", "RestartGame", "player: scene ready: FreePlayResultsScene",
				"player: tap " + Share, "FB Share Finished. Result: Failure", "player: tap " + Cancel,
				"player: tap " + Duplicator, "GenericPanelMgr added <color=#ffffff>TokensPanel",
				"player: tap " + ResultsBack, "player: scene ready: FreePlayMenuScene", "player: scene ready: SpeedMatch",
				"player: tap " + Pause, "label: Do you want to leave this game?", "player: tap " + Menu + "confirmationPanel/no",
				"player: tap " + Menu + "exit", "player: tap " + Menu + "confirmationPanel/yes", "player: scene ready: FreePlayMenuScene",
				"player: tap UI Root/Scene/ButtonBack", "player: scene ready: MainMenu");
			// In the Christmas range (HolidayMgr), Solo's background takes the holiday's atlas.
			StringAssert.DoesNotContain("Cannot replace dummy atlas", output);
		}

		[Test]
		public void APlayTapWhileTheInstructionsCloseStartsNoGame()
		{
			const string Play = "UI Root/Scene/MinigameInstructions/ButtonPlay/play_btn_cont/play_btn";
			string output = RunPlayer("wait 15", PlayButton, "wait 4", QuickGameButton, "wait 10", "UI Root/Scene/scrollView/scrollGrid/Solo",
				"wait 12", "back", Play, "wait 10");

			// The back key closes the instructions; a tap on play during their closing leaves the game unstarted.
			StringAssert.DoesNotContain("player: scene ready: Solo", output);
			AssertInOrder(output, "player: scene ready: FreePlayMenuScene", "player: tap " + Play, "ExitScene");
		}

		[Test]
		public void TheMainMenusBackKeyAsksToQuitAndYesEndsTheRun()
		{
			const string Yes = "GenericPanel/panel-frame/panel-contents-grid/buttons-container/confirmation/yes";
			const string No = "GenericPanel/panel-frame/panel-contents-grid/buttons-container/confirmation/no";
			string dataPath = NewDataPath();
			string output = RunPlayer(dataPath, new System.Collections.Generic.Dictionary<string, string>(), "back", "wait 2", No,
				"wait 1", "back", "wait 2", Yes, "wait 3", PlayButton);

			AssertInOrder(output, "'Do you want to quit the game?'", "player: tap " + No, "'Do you want to quit the game?'",
				"player: tap " + Yes, "Application.Quit");
			// The run ends there: the next tap is never taken. Quitting stores the session's run time, in seconds.
			StringAssert.DoesNotContain("player: tap " + PlayButton, output);
			StringAssert.IsMatch("\"sw_appRuntime\": [1-9]", File.ReadAllText(Path.Combine(dataPath, "shared_prefs", "SW_SharedPreferencesFile.json")));
		}
	}
}
