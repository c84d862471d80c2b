using System;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;

namespace ZENLALIA.Tests.Screens
{
	/// <summary>
	/// Opens and uses screens as a user does: player/ in a process of its own (the start runs once a process) builds
	/// them from the layouts that the program loads, and taps their objects. A tap on an object that is not there is
	/// printed as such, so a tap also shows that the screen holds that object. What the engine logs as an error comes
	/// after what it prints.
	/// </summary>
	[TestFixture]
	[Parallelizable(ParallelScope.Children)]
	public class ScreensTests
	{
		private static string RunPlayer(params string[] _taps)
		{
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "player.dll");
			info.WorkingDirectory = AppContext.BaseDirectory;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.Environment["UNITY_PERSISTENT_DATA_PATH"] = Path.Combine(Path.GetTempPath(), "zenlalia-screens-tests", Guid.NewGuid().ToString("N"));
			info.Environment.Remove("ZENLALIA_SERVER_URL");
			using (Process player = Process.Start(info))
			{
				player.StandardInput.Write(string.Join("\n", _taps) + "\n");
				player.StandardInput.Close();
				System.Text.StringBuilder errors = new System.Text.StringBuilder();
				player.ErrorDataReceived += (_sender, _line) => { lock (errors) errors.AppendLine(_line.Data); };
				player.BeginErrorReadLine();
				string output = player.StandardOutput.ReadToEnd();
				if (!player.WaitForExit(300000))
				{
					player.Kill();
				}
				player.WaitForExit();
				lock (errors)
				{
					return output + errors;
				}
			}
		}

		private static void AssertInOrder(string _output, params string[] _lines)
		{
			int at = 0;
			foreach (string line in _lines)
			{
				int found = _output.IndexOf(line, at, StringComparison.Ordinal);
				Assert.GreaterOrEqual(found, 0, line + " missing or out of order in:\n" + _output);
				at = found + line.Length;
			}
		}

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
			StringAssert.DoesNotContain("[Exception]", output);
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
			StringAssert.DoesNotContain("[Exception]", output);
		}
	}
}
