using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using static ZENLALIA.Tests.PlayerProcess;
using ZENLALIA.Content;

namespace ZENLALIA.Tests.Screens
{
	/// <summary>
	/// Opens and uses the panels and side screens as a user does, through player/ in a process of its own, on the layouts
	/// that the program loads. A tap on an object that is not there is printed as such, so "player: tap" shows that the
	/// panel holds the object; a message shown is logged as "Panel created" or "Generic alert".
	/// </summary>
	[TestFixture]
	[Parallelizable(ParallelScope.Children)]
	public class PanelsTests
	{
		// The main menu's buttons; the first taps wait for Sprocket's greeting.
		private const string MenuButtons = "UI Root/Panel/panel_back_clip/panel_back/buttons-grid/";
		private const string Greeting = "wait 12";

		[Test]
		public void TheEnergyAndTokensShopsAnswerTheirTiers()
		{
			const string Energy = "EnergyShopPanel/store-contents_panel/grid-layout/";
			string output = RunPlayer(Greeting, "UI Root/energy_area", "wait 2", Energy + "VideoEnergyReward/store_btn",
				"wait 2", Energy + "EnergyExtension/store_btn", "wait 2", "StatusPanel/add-tokens", "wait 2",
				"TokensShopPanel/store-contents_panel/grid-layout/TokensHandful/store_btn", "wait 2",
				"TokensShopPanel/solidBlackFullScreenBG", "wait 1");

			AssertInOrder(output, "player: tap UI Root/energy_area", "player: tap " + Energy + "VideoEnergyReward/store_btn",
				"Your energy is already full.", "player: tap " + Energy + "EnergyExtension/store_btn", "Purchases are not available right now.",
				"player: tap StatusPanel/add-tokens", "player: tap TokensShopPanel/store-contents_panel/grid-layout/TokensHandful/store_btn",
				"Purchases are not available right now.", "player: tap TokensShopPanel/solidBlackFullScreenBG", "removed <color=#ffffff>TokensPanel");
		}

		[Test]
		public void TheSignInPanelFindsNobodySignedIn()
		{
			string output = RunPlayer(Greeting, MenuButtons + "btn-signin", "wait 2", "SignInPanel/footer_widget/footer_tbl/fb_btn", "wait 2",
				"GenericPanel/panel-frame/panel-contents-grid/buttons-container/notification/ok", "wait 1", MenuButtons + "btn-signin", "wait 2",
				"SignInPanel/footer_widget/footer_tbl/gpgs_btn", "wait 2");

			AssertInOrder(output, "player: tap " + MenuButtons + "btn-signin", "player: tap SignInPanel/footer_widget/footer_tbl/fb_btn",
				"Could not connect to Facebook.", "player: tap SignInPanel/footer_widget/footer_tbl/gpgs_btn", "Could not sign in to Google Play Games.");
		}

		[Test]
		public void TheRelaxedModesUpsellAsksForTokensAndHasNoVideo()
		{
			// With the tutorial off (developer panel), the instructions' mode button picks the relaxed mode, which a new
			// player has not unlocked: the play button shows its upsell.
			const string Instructions = "UI Root/Scene/MinigameInstructions/";
			const string Footer = "RelaxedUpsellPanel/footer_widget/footer_tbl/";
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string> { { "UNITY_DEVELOPMENT_BUILD", "1" } }, Greeting,
				"UI Root/btn_dev", "wait 1", "UI Root/ftue_btn", "back", "wait 3", MenuButtons + "btn-play", "wait 3",
				"UI Root/panel_front/panel_container/buttons-grid/btn-quick_game", "wait 8", "UI Root/Scene/scrollView/scrollGrid/Solo", "wait 3",
				"UI Root/Scene/scrollView/scrollGrid/Solo", "wait 10", Instructions + "modeButtonCont/gameModeButton",
				Instructions + "ButtonPlay/play_btn_cont/play_btn", "wait 3", Footer + "unlock_btn", "wait 3",
				"GenericPanel/panel-frame/panel-contents-grid/buttons-container/confirmation/no", Footer + "video_btn", "wait 5");

			AssertInOrder(output, "player: tap " + Instructions + "ButtonPlay/play_btn_cont/play_btn", "added <color=#ffffff>RelaxedUpsellPanel",
				"player: tap " + Footer + "unlock_btn", "You need 12000 more tokens to unlock Relaxed Mode",
				"player: tap " + Footer + "video_btn", "No more videos right now.");
		}

		[Test]
		public void TheProfileShowsVisualsGraphAndThatAPetbotUnlocksWithTheLevels()
		{
			const string Frame = "ProfilePanel/frame-panel/";
			const string Petbot = Frame + "petbot_panel/available-petbots_panel/petbots_grid_1/PetbotPanel_petbotSelection-TimeExtraSecondsEnd";
			const string Equip = Frame + "petbot_panel/PetbotInformationPanel/frame-sprite/equip_btn";
			const string Skill = Frame + "performance_panel/content_panel/overall-performance/scroll/Grid/skill_lbl";
			const string Footer = Frame + "footer_widget/bottom_buttons_panel/bottom_buttons_grid/";
			// The last skill's name, dragged over the first's, shows Visual's graph; the social button (no tab of its own) leaves
			// the panel as it is.
			string output = RunPlayer(Greeting, "UI Root/panel-top/profile", "wait 2", "press " + Skill + "[6]", "drag " + Skill + "[0]", "release",
				Footer + "social_btn", "wait 1", Footer + "perks_btn", "wait 1", Petbot, "wait 2", Equip, "wait 1");

			AssertInOrder(output, "player: tap UI Root/panel-top/profile", "added <color=#ffffff>ProfilePanel",
				"\"custom_param_value\": \"visual\"", "player: tap " + Footer + "social_btn", "player: tap " + Footer + "perks_btn",
				"removed <color=#ffffff>ProfilePanel", "player: tap " + Petbot,
				"added <color=#ffffff>PetbotInfoPanel", "player: tap " + Equip, "This petbot is not unlocked yet.");
			StringAssert.DoesNotContain("KeyNotFoundException", output);
		}

		[Test]
		public void ANewPlayersFirstPetbotIsEquippedInTheSlotThatTheStartGives()
		{
			// The petbot that the tutorial gives after the second game, owned at the next launch.
			string dataPath = DataPathAfterAFirstLaunch(_account => _account["State"]["TimeExtraSecondsEnd_1"] = 1);

			const string Frame = "ProfilePanel/frame-panel/";
			const string Petbot = Frame + "petbot_panel/available-petbots_panel/petbots_grid_1/PetbotPanel_petbotSelection-TimeExtraSecondsEnd";
			const string Equip = Frame + "petbot_panel/PetbotInformationPanel/frame-sprite/equip_btn";
			string output = RunPlayer(dataPath, new Dictionary<string, string>(), Greeting, "UI Root/panel-top/profile", "wait 2",
				Frame + "footer_widget/bottom_buttons_panel/bottom_buttons_grid/perks_btn", "wait 1", Petbot, "wait 2", Equip, "wait 3");

			AssertInOrder(output, "player: tap " + Petbot, "added <color=#ffffff>PetbotInfoPanel", "player: tap " + Equip,
				"removed <color=#ffffff>PetbotInfoPanel");
			StringAssert.DoesNotContain("All your petbot slots are in use.", output);
		}

		[Test]
		public void AnEquippedPetbotsExtraSecondsShowWhenTheTimeIsUp()
		{
			// At the next launch the tutorial's petbot is owned and equipped; its first use is sure.
			string dataPath = DataPathAfterAFirstLaunch(_account => {
				_account["State"]["TimeExtraSecondsEnd_1"] = 1;
				_account["Metrics"]["perk_inventory"] = "TimeExtraSecondsEnd";
			});

			string output = RunPlayer(dataPath, new Dictionary<string, string>(), Greeting, MenuButtons + "btn-play", "wait 3",
				"UI Root/panel_front/panel_container/buttons-grid/btn-quick_game", "wait 8", "UI Root/Scene/scrollView/scrollGrid/Solo",
				"wait 10", "UI Root/Scene/MinigameInstructions/ButtonPlay/play_btn_cont/play_btn", "wait 85");

			AssertInOrder(output, "player: scene ready: Solo", "ShowAppliedPerk: TimeExtraSecondsEnd, time-extension-end",
				"Perk_fullscreen_TimeExtraSecondsEnd[time-extension-end]", "notification animation complete",
				"player: scene ready: FreePlayResultsScene");
			StringAssert.DoesNotContain("[Exception]", output);
		}

		[Test]
		public void TheSettingsTakeAVolumeAndShowTheCredits()
		{
			string dataPath = NewDataPath();
			string output = RunPlayer(dataPath, new Dictionary<string, string>(), Greeting,
				"UI Root/optionsPanel/BG/buttons_tbl/settings_btn", "wait 3", "Scene/MusicSlider", "Scene/SoundSlider at Scene/like_us_btn",
				"Scene/flagGrid/flag-en/sprite", "Scene/credits_btn", "wait 2", "Scene/credits/0_BG/btn_close", "Scene/leaderboard_btn",
				"Scene/leaderboard_btn", "back", "wait 3", MenuButtons + "btn-signin", "wait 2", "SignInPanel/footer_widget/footer_tbl/gpgs_btn", "wait 2");

			AssertInOrder(output, "player: scene ready: SettingsScene", "player: tap Scene/MusicSlider", "player: tap Scene/flagGrid/flag-en/sprite",
				"player: tap Scene/credits_btn", "tokens for watching the credits!", "player: tap Scene/credits/0_BG/btn_close",
				"player: scene ready: MainMenu", "player: tap SignInPanel/footer_widget/footer_tbl/gpgs_btn", "'Could not sign in to Google Play Games.'");
			// The leaderboard button waits for a sign-in while the settings are open; once they are left, a later sign-in
			// answers only where it was asked.
			StringAssert.DoesNotContain("'Could not sign in.'", output);
			// A tap at the slider's middle sets half the volume, one at its left end (under the left column of buttons)
			// none, kept in the device's storage.
			string stored = File.ReadAllText(Path.Combine(dataPath, "shared_prefs", "SW_SharedPreferencesFile.json"));
			StringAssert.Contains("\"music_volume\": 0.5", stored);
			StringAssert.Contains("\"sound_volume\": 0.0", stored);
		}

		[Test]
		public void ADevelopmentBuildsPerksScreenUpgradesAndEquipsAPerk()
		{
			using (LocalGameServer server = Program.StartServer())
			{
				Dictionary<string, string> settings = new Dictionary<string, string> { { "ZENLALIA_SERVER_URL", server.Url },
					{ "ZENLALIA_CONNECTIVITY_HOST", server.Url }, { "UNITY_DEVELOPMENT_BUILD", "1" } };
				string dataPath = NewDataPath();
				RunPlayer(dataPath, settings);
				// The player's account on the server has reached level 9 with three perk points at the next launch.
				LocalGameServer.Account account = server.GetAccount("user-1");
				for (int level = 2; level <= 9; level++)
				{
					account.State["Level_" + level] = 1;
				}
				account.Metrics["player_level"] = 9;
				account.State["perk_points"] = 3;

				const string Rows = "UI Root/allPerksRowPrefab/";
				// At that level the petbots' promotion opens first; the back key closes it.
				string output = RunPlayer(dataPath, settings, Greeting, "back", "wait 2", "UI Root/btn_dev", "wait 2", "UI Root/xp_btn", "back", "wait 2",
					"UI Root/btn_perks", "wait 2", "UI Root/add_slot_btn", Rows + "perk-addrank-btn[1]", "wait 3", Rows + "perk-addrank-btn[1]",
					"wait 3", Rows + "perk-equip-btn[1]", "wait 2", Rows + "perk-equip-btn[0]", "wait 1", Rows + "perk-addrank-btn[1]", "wait 3",
					"show UI Root");

				// MistakeRegularSave's first rank is free from level 4, its second costs the three points (level 9), its third
				// needs level 16 and four points.
				AssertInOrder(output, "player: tap UI Root/xp_btn", "XP is now", "player: tap UI Root/btn_perks",
					"player: tap " + Rows + "perk-equip-btn[0]", "You must first upgrade the perk to at least Rank 1",
					"player: tap " + Rows + "perk-addrank-btn[1]", "Failed to unlock 'MistakeRegularSave_3'",
					"perkPointsLabel: 0", "inventoryContentsLabel: MistakeRegularSave: 2,");
			}
		}

		[Test]
		public void WithNoEnergyLeftACardOpensTheEnergyShop()
		{
			// The developer panel turns off the tutorial, which tops the energy up, and uses the five units.
			const string Consume = "UI Root/consume_energy_btn";
			const string Card = "UI Root/Scene/scrollView/scrollGrid/Solo";
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string> { { "UNITY_DEVELOPMENT_BUILD", "1" } }, Greeting,
				"UI Root/btn_dev", "wait 1", "UI Root/ftue_btn", Consume, Consume, Consume, Consume, Consume, "back", "wait 2",
				MenuButtons + "btn-play", "wait 3", "UI Root/panel_front/panel_container/buttons-grid/btn-quick_game", "wait 8",
				Card, "wait 3");

			AssertInOrder(output, "player: scene ready: FreePlayMenuScene", "player: tap " + Card, "\"energy\": \"0\"",
				"added <color=#ffffff>EnergyPanel");
		}

		[Test]
		public void TheDailyAwardsAfterFiveGamesOfferAVideoThatIsNotThere()
		{
			// The developer panel counts five games; the main menu's next opening runs the daily reward.
			const string Metric = "UI Root/metric_up_btn";
			const string Yes = "TokensInfoPanel/panel-frame/panel-contents-grid/buttons-container/confirmation/yes";
			string output = RunPlayer(NewDataPath(), new Dictionary<string, string> { { "UNITY_DEVELOPMENT_BUILD", "1" } }, Greeting,
				"UI Root/btn_dev", "wait 1", Metric, Metric, Metric, Metric, Metric, "back", "wait 1",
				"UI Root/optionsPanel/BG/buttons_tbl/settings_btn", "wait 3", "back", "wait 4", "UI Root/DailyAwardsPanel/solidBGButton",
				"wait 3", Yes, "wait 2");

			AssertInOrder(output, "player: scene ready: SettingsScene", "player: scene ready: MainMenu",
				"player: tap UI Root/DailyAwardsPanel/solidBGButton", "Watch a video to get", "player: tap " + Yes, "No more videos right now.");
		}

		[Test]
		public void AnOlderVersionAsksForTheStoresAndWhatsNewShowsOnceOnTheFirstLaunchOfANewVersion()
		{
			string dataPath = NewDataPath();
			string installed = RunPlayer(dataPath, new Dictionary<string, string> { { "UNITY_APP_VERSION", "0.9.8" } });
			string updated = RunPlayer(dataPath, new Dictionary<string, string>(), "wait 1", "WhatsNewPanel/panel-frame/btn");
			string again = RunPlayer(dataPath, new Dictionary<string, string>());

			// The store's latest version is the bundle's own, so the older one asks to be updated.
			StringAssert.Contains("'A new version of the game is available.'", installed);
			StringAssert.DoesNotContain("WhatsNewPanel", installed);
			StringAssert.DoesNotContain("A new version", updated);
			AssertInOrder(updated, "added <color=#ffffff>WhatsNewPanel", "player: tap WhatsNewPanel/panel-frame/btn",
				"removed <color=#ffffff>WhatsNewPanel");
			StringAssert.DoesNotContain("WhatsNewPanel", again);
		}

		[Test]
		public void AfterFourQuickGamesTheLuckySpinWaitsForAnAd()
		{
			using (LocalGameServer server = Program.StartServer())
			{
				Dictionary<string, string> settings = new Dictionary<string, string> {
					{ "ZENLALIA_SERVER_URL", server.Url }, { "ZENLALIA_CONNECTIVITY_HOST", server.Url } };
				string dataPath = NewDataPath();
				RunPlayer(dataPath, settings);
				// The player's account on the server has four quick game sessions behind it at the next launch.
				server.GetAccount("user-1").Metrics[GameScoreConsts.GetTotalSessionsID(PlaySessionMode.QuickGame)] = 4;

				const string Button = "UI Root/Scene/luckySpinPanel/LuckySpinButton";
				string output = RunPlayer(dataPath, settings, Greeting, MenuButtons + "btn-play", "wait 3",
					"UI Root/panel_front/panel_container/buttons-grid/btn-quick_game", "wait 8", Button, "wait 3",
					"LuckySpinPanel/handle", "wait 8", "GenericPanel/panel-frame/panel-contents-grid/buttons-container/notification/ok",
					"LuckySpinPanel/m_backBtn", "wait 2");

				AssertInOrder(output, "player: scene ready: FreePlayMenuScene", "player: tap " + Button, "player: tap LuckySpinPanel/handle",
					"The video could not be shown.", "player: tap LuckySpinPanel/m_backBtn", "removed <color=#ffffff>LuckySpinPanel");
			}
		}

		/// <summary>
		/// The file in which player/'s server stand-in keeps its accounts, in the data path (the player is user-1).
		/// </summary>
		private static string ServerAccounts(string _dataPath)
		{
			return Path.Combine(_dataPath, "game_server.json");
		}

		/// <summary>
		/// A data path after a first launch, with the server stand-in's account of the player (user-1) edited for the next.
		/// </summary>
		private static string DataPathAfterAFirstLaunch(Action<JToken> _editAccount)
		{
			string dataPath = NewDataPath();
			RunPlayer(dataPath, new Dictionary<string, string>());
			JObject saved = JObject.Parse(File.ReadAllText(ServerAccounts(dataPath)));
			_editAccount(saved["accounts"]["user-1"]);
			File.WriteAllText(ServerAccounts(dataPath), saved.ToString());
			return dataPath;
		}

		[Test]
		public void TheOptionsShareMailsAFriendAndCollectsTheTellAFriendTokens()
		{
			const string Options = "UI Root/optionsPanel/BG/buttons_tbl/";
			string dataPath = NewDataPath();
			string output = RunPlayer(dataPath, new Dictionary<string, string>(), Greeting, Options + "slide_buttons/expand_btn", "wait 2",
				Options + "share_btn", "wait 4");

			AssertInOrder(output, "player: tap " + Options + "share_btn", "Application.OpenURL: mailto:", "100 tokens for telling a friend!");
			JToken state = JObject.Parse(File.ReadAllText(ServerAccounts(dataPath)))["accounts"]["user-1"]["State"];
			Assert.AreEqual(1, (int)state["TellAFriend"]);
			Assert.AreEqual(100, (int)state["tokens"]);
		}

		[Test]
		public void TheStatsUpsellAsksForTheTokensThatItLacks()
		{
			const string Stats = "UI Root/Scene/minigameStatsButton/StatsIconSprite";
			const string Unlock = "StatsUpsellPanel/footer_widget/footer_tbl/unlock_btn";
			string output = RunPlayer(Greeting, MenuButtons + "btn-play", "wait 3", "UI Root/panel_front/panel_container/buttons-grid/btn-quick_game",
				"wait 8", Stats, "wait 3", Unlock, "wait 3");

			AssertInOrder(output, "player: tap " + Stats, "added <color=#ffffff>StatsUpsellPanel", "player: tap " + Unlock,
				"You need 20000 more tokens to unlock Stats. Get more tokens?");
		}

		[Test]
		public void TheCreateAccountPanelsGuestButtonAsksFirst()
		{
			const string Guest = "CreateAccountPanel/account-connect-upsell/guest_btn";
			const string Answer = "GenericPanel/panel-frame/panel-contents-grid/buttons-container/confirmation/";
			string output = RunPlayer(Greeting, MenuButtons + "btn-play", "wait 3", "UI Root/panel_front/panel_container/buttons-grid/btn-daily_boost",
				"wait 4", Guest, "wait 2", Answer + "no", "wait 1", Guest, "wait 2", Answer + "yes", "wait 2");

			AssertInOrder(output, "added <color=#ffffff>CreateAccountPanel", "player: tap " + Guest,
				"'If you play as a guest, your progress is kept on this device only.'", "player: tap " + Answer + "no", "player: tap " + Guest,
				"player: tap " + Answer + "yes", "removed <color=#ffffff>CreateAccountPanel");
		}

		[Test]
		public void TheFourthTutorialGameThatReachesLevelTwoShowsItsReward()
		{
			// At the next launch the player's account on the server has the tutorial's first three quick games behind it
			// (three sessions, three games) and one XP to go to level 2 (350 XP). The fourth game brings a player still at
			// level 1 to level 2 whatever it earns (Level2ForcedXPReward), so the game is left to run out.
			string dataPath = DataPathAfterAFirstLaunch(_account => {
				_account["Metrics"][GameScoreConsts.GetTotalSessionsID(PlaySessionMode.QuickGame)] = 3;
				_account["Metrics"][GameScoreConsts.kTotal_games] = 3;
				_account["State"]["xp"] = 349;
			});

			const string Collect = "LevelUpRewardPanel/panel-frame/panel-contents-grid/buttons-container/notification/btnOk";
			string output = RunPlayer(dataPath, new Dictionary<string, string>(), Greeting, MenuButtons + "btn-play", "wait 3",
				"UI Root/panel_front/panel_container/buttons-grid/btn-quick_game", "wait 8", "UI Root/Scene/scrollView/scrollGrid/TopView", "wait 12",
				"UI Root/Scene/MinigameInstructions/ButtonPlay/play_btn_cont/play_btn", "wait 88",
				"show LevelUpRewardPanel", Collect, "wait 8", "show UI Root/StatusPanel");

			AssertInOrder(output, "player: scene ready: FreePlayResultsScene", "added <color=#ffffff>LevelUpPanel", "label: You reached level 2!",
				"name_lbl: Tokens", "count_lbl: x250", "player: tap " + Collect, "Rule=collect, Resources=[List:1] {Level_2}",
				"removed <color=#ffffff>LevelUpPanel", "player: scene ready: FreePlayMenuScene", "levelLabel: Level 2");
		}
	}
}
