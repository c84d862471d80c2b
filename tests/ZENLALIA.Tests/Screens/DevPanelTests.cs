using System.Collections.Generic;
using NUnit.Framework;
using static ZENLALIA.Tests.PlayerProcess;

namespace ZENLALIA.Tests.Screens
{
	/// <summary>
	/// The developer panel of a development build, opened from the main menu as a user does, on the layout that the
	/// program loads: its cheats step their values, stop at their ends, and its labels show them; a test id's login is refused.
	/// </summary>
	[TestFixture]
	public class DevPanelTests
	{
		[Test]
		public void TheDeveloperPanelsCheatsStepTheirValuesAndStopAtTheirEnds()
		{
			const string Root = "UI Root/";
			const string RoundLess = Root + "autoplay_rounds_down_btn";
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string> { { "UNITY_DEVELOPMENT_BUILD", "1" } }, "wait 12",
				Root + "btn_dev", "wait 1", Root + "perk_points_btn", Root + "perk_points_btn", Root + "perk_points_down_btn",
				Root + "difficulty_btn", Root + "difficulty_btn", Root + "metric_down_btn", Root + "consume_energy_btn",
				Root + "cycle_offers_btn", Root + "daily_reward_btn", RoundLess, RoundLess, RoundLess, RoundLess,
				Root + "auth_method_btn", Root + "auth_user_btn", Root + "login_btn", "wait 2",
				Root + "gaming_network_btn", "wait 2", "show UI Root");

			// A new player's 5 energy units and no games played; four autoplay rounds, and 1 is the fewest. The server
			// refuses the Facebook test id that it cannot verify: the player stays on the device's account. Nobody signs in to
			// the gaming network either.
			AssertInOrder(output, "player: scene ready: DevPanel", "player: tap UI Root/login_btn", "{\"status\":\"FAIL\"}",
				"player: tap UI Root/gaming_network_btn", "'Could not sign in.'",
				"perkPoints: 1 Perk Points", "difficulty_btn/UILabel: Insane", "metricLabel: -1", "energy: 4 Energy Units", "cycle_offers_btn/UILabel: FreePass-offer-retained-med",
				"dailyRewardButton: DailyReward test: Day 1", "[rounds: 1]", "auth_method_btn/UILabel: Method: Facebook",
				"auth_user_btn/UILabel: fb-0");
			StringAssert.DoesNotContain("New user token", output);
		}

		[Test]
		public void ARealGoogleLoginThatFailsSaysWhyOnceItsNoticeCloses()
		{
			const string Root = "UI Root/";
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string> { { "UNITY_DEVELOPMENT_BUILD", "1" } }, "wait 12",
				Root + "btn_dev", "wait 1", Root + "auth_method_btn", Root + "auth_method_btn", Root + "login_btn", "wait 3",
				"GenericPanel/panel-frame/panel-contents-grid/buttons-container/notification/ok", "wait 2");

			AssertInOrder(output, "player: tap UI Root/login_btn", "'Could not sign in to Google Play Games.'",
				"player: tap GenericPanel/", "'Error while signing in with Google: LoginFailed'");
		}

		[Test]
		public void TheInGameTestMenusButtonsAnswerAddTimeAndEndTheGame()
		{
			const string Root = "UI Root/";
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string> { { "UNITY_DEVELOPMENT_BUILD", "1" } }, "wait 12",
				Root + "btn_dev", "wait 1", Root + "ftue_btn", Root + "dev_menu_btn", Root + "launch_game_btn", "wait 10",
				Root + "Scene/scrollView/scrollGrid/Solo", "wait 12", Root + "Scene/MinigameInstructions/ButtonPlay/play_btn_cont/play_btn",
				"wait 8", "gui Correct answer", "wait 1", "gui Wrong answer", "wait 1", "gui +10 s", "wait 1", "show UI Root/topUI",
				"gui Time complete", "wait 10");

			// Solo's minute less the seconds played, and ten more.
			AssertInOrder(output, "player: scene ready: Solo", "player: gui Correct answer", "--> final=1",
				"player: gui Wrong answer", "--> final=-", "player: gui +10 s", "player: show Watch/time: 6",
				"player: gui Time complete", "\"hits\": \"1\", \"misses\": \"1\"", "player: scene ready: FreePlayResultsScene");
		}
	}
}
