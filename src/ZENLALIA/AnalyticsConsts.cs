namespace ZENLALIA {
	/// <summary>
	/// Central table of analytics event names, parameter keys and parameter values; changing a
	/// string here renames the event or key sent to the analytics backend, so earlier data stops
	/// matching.
	/// </summary>
	public static class AnalyticsConsts {
		
		/// <summary>
		/// Caps for the "first N" milestone events, e.g. with 5 only completions 1 to 5 get their
		/// own Nth-formatted event names.
		/// </summary>
		public const int TOTAL_FIRST_MINIGAMES=5;
		public const int TOTAL_FIRST_SESSIONS=5;
		public const int TOTAL_FIRST_UNLOCKS=5;
		public const int TOTAL_FIRST_IAPS=5;

		//Upsell panel parameters. This can refer to any upsell panel
		public const string UpsellID_FBConnect="FBConnect";
		public const string UpsellID_GoogleConnect="GoogleConnect";
		public const string UpsellID_AccountConnect="AccountConnect";
		/// <summary>
		/// One placeholder only; string.Format with a panel ID yields "UpsellPanel:&lt;id&gt;".
		/// </summary>
		public const string UpsellPanelFormat="UpsellPanel:{0}";

		//main menu param events (things the player can do from the main menu)
		public const string Event_MainMenuBtnPressed="MenuBtnPressed";
		/// <summary>
		/// Specific button events share the "MenuBtn_" prefix with the shop button below, so a
		/// prefix filter on the backend catches all of them.
		/// </summary>
		public const string Event_MainMenuPlayQuickGame="MenuBtn_PlayQuickGame";
		public const string Event_MainMenuPlayWorkout="MenuBtn_PlayWorkout";
		public const string Event_MainMenuPlayDailyBoost="MenuBtn_PlayDailyBoost";
		public const string Event_MainMenuPlayQuickGameLockedButton="MenuBtn_PlayQuickGameLocked";
		public const string Event_MainMenuPlayDailyBoostLockedButton="MenuBtn_PlayDailyBoostLocked"; 
		public const string Event_MainMenuPlayWorkoutLockedButton="MenuBtn_PlayWorkoutLocked";
		/// <summary>
		/// The value says "Upgrades" though the constant name says shop; dashboards query the
		/// value, not the name.
		/// </summary>
		public const string Event_MainMenuShopPressed="MenuBtn_Upgrades"; 

		//minigames general
		public const string Event_MinigamePressedToStart="MinigameIconPressedToPlay";
		public const string Event_PlayMinigame="PlayMinigame";

		//connecting accounts
		public const string Event_FBConnectPressed="FBConnect";
		public const string Event_FBDisconnectPressed="FBDisconnect";
		public const string Event_GoogleConnectPressed="GoogleConnect";
		public const string Event_GoogleDisconnectPressed="GoogleDisconnect";
		
		//starting and continuing spirals
		public const string Event_BeginDailyBoost="BeginDailyBoost";
		/// <summary>
		/// {0} is filled by the caller, so each distinct argument produces a separate event name on
		/// the backend.
		/// </summary>
		public const string Event_ContinueDailyBoost_Format="ContinueDailyBoost_{0}";
		public const string Event_ContinueAfterCompleteDailyBoost="ContinueAfterCompleteDailyBoost";
		public const string Event_FinishCompleteDailyBoost="FinishCompleteDailyBoost";
		
		//starting minigames
		public const string Event_MinigamePreparedIn_Format="MinigamePreparedIn_{0}"; //in loading/intro scene
		public const string Event_MinigameStartedIn_Format="MinigameStartedIn_{0}"; //in game scene

		
		public const string Event_DailyBoostInitiated="DailyBoostInitiated"; //upon initiating daily boost
		public const string Event_DailyBoostBegan="DailyBoostBegan"; //when the first minigame in a day is reached
		public const string Event_WorkoutStarted="WorkoutStarted";
		public const string Event_QuickGameStarted="QuickGameStarted";

		public const string Event_MinigameStartedWithResource_Format="MinigameStartedWithResource_{0}"; //will be for QuickGame or workout
		
		//game over and results
		public const string Event_SingleResultsAnimsHalfComplete="SingleResultsAnimsHalfComplete";
		public const string Event_ButtonsAppearedInSingleResults="ButtonsAppearedInSingleResults";
		public const string Event_ButtonsAppearedInCompositeResults="ButtonsAppearedInCompositeResults";
		public const string Event_MinigameComplete="MinigameComplete";

		public const string Event_MinigameCompleteInMode_Format="MinigameCompleteIn_{0}";
		/// <summary>
		/// Despite having no _Format suffix this still holds a {0} placeholder and must go through
		/// string.Format.
		/// </summary>
		public const string Event_MinigameCompleteInCompleteComposite="MinigameCompleteInCompleted_{0}";
		/// <summary>
		/// Also a format string although the name has no _Format suffix.
		/// </summary>
		public const string Event_CompositeSessionComplete="CompositeSessionComplete_{0}"; //{0} is the session name

		/// <summary>
		/// The value says "First" while the name says Nth: {0} is the count, e.g. 5 gives
		/// "MinigameCompleteFirst_5".
		/// </summary>
		public const string Event_MinigameCompleteNth_Format="MinigameCompleteFirst_{0}"; //"{0}" can take the value of "5",...
		/// <summary>
		/// Two placeholders: mode then count, e.g. "QuickGame" and 5 give
		/// "QuickGame_CompleteFirst_5".
		/// </summary>
		public const string Event_CompositeSessionCompleteNth_Format="{0}_CompleteFirst_{1}"; //"{0}" can take the value of "QuickGame"/"DailyBoost", {1} can take the value of "5",...

		public const string Event_PlayAgain="PlayAgain";

		//in-game actions
		public const string Event_InGameMenu="InGameMenu";
		public const string Event_ConfirmExitGame="ConfirmExitGame"; //show message for confirmation of the player's desire to quit the game
		/// <summary>
		/// Sent with paramValue_ConfirmQuit or paramValue_CancelQuit as its result value.
		/// </summary>
		public const string Event_ConfirmExitGameResult="ConfirmExitGameResult"; //can be CancelQuit/ConfirmQuit
		public const string Event_ExitGame="ExitGame";
		public const string Event_ResumeGame="ResumeGame";
		public const string Event_RestartGame="RestartGame";
		public const string Event_PauseGame_Manual="PauseGame_Manual";
		public const string Event_PauseGame_Auto="PauseGame_Auto";


		//actions from the results panel - buttons
		public const string Event_ResultsShowDuplicator="ResultsBtn_ShowDuplicator";
		public const string Event_ResultsShareOnFB="ResultsBtn_ShareOnFB";
		public const string Event_ResultsTokenReward="ResultsBtn_TokenReward"; //when users see the ad to get token reward
		/// <summary>
		/// The result is sent as the string "Yes" or "No".
		/// </summary>
		public const string Event_ResultsRevealHeartPanel="RevealHeartPanel"; //the status can be "Yes" or "No"

		//'more to come'  panel
		public const string Event_ShowMoreComingSoonConfirmation="ShowMoreComingSoonConfirmation";
		public const string Event_MoreComingSoonConfirmationResult="MoreComingSoonConfirmationResult";

		
		//ui-related, general
		public const string Event_UIAction="UIAction";

		public const string Event_SceneOpened="SceneOpened";
		/// <summary>
		/// Gives the per-scene variant, e.g. "SceneOpened:&lt;scene&gt;"; SceneOpened above is the
		/// plain name without a scene suffix.
		/// </summary>
		public const string Event_SceneOpenedFormat="SceneOpened:{0}";

		//highscores
		public const string Event_Highscores="Highscores";
		
		//Tell a friend
		public const string Event_TellAFriend="TellAFriend";
		public const string TellAFriendResult="TellAFriendResult";

		//show ofline leaderboards and achievements (when app isn't connected)
		public const string Event_ShowLeaderboards="ShowLeaderboards";
		public const string Event_ShowAchievements="ShowAchievements";
		/// <summary>
		/// {0} names the action that needed a connection, e.g. Event_Param_Leaderboards gives
		/// "NoConnectionForAction:Leaderboards".
		/// </summary>
		public const string Event_NoConnectionForActionFormat="NoConnectionForAction:{0}";
		public const string Event_ShowTokenInfo="ShowTokenInfo";
		public const string Event_GamingNetworkPressedInSettings="GamingNetworkPressedInSettings";
		
		//sliding options submenu in main menu
		public const string Event_MainMenuOptionsSubmenuSlideIn="MainMenuOptionsSubmenuSlideIn";
		public const string Event_MainMenuOptionsSubmenuSlideOut="MainMenuOptionsSubmenuSlideOut";

		/// <summary>
		/// The "HardwareBackKeyPressed" and "HardKeyBackPressed" values differ; use the one that
		/// existing reports already expect.
		/// </summary>
		public const string Event_HardwareBackKeyPressed="HardwareBackKeyPressed";
		public const string Event_HardwareMenuKeyPressed="HardwareMenuKeyPressed";

		public const string Event_FastForward="FastForward";

		public const string Event_ExitScene="ExitScene";
		public const string Event_FBConnectSuccess="FBConnectSuccess";
		public const string Event_FBConnectFailure="FBConnectFailure";
		public const string Event_GoogleConnectSuccess="GoogleConnectSuccess";
		public const string Event_GoogleConnectFailure="GoogleConnectFailure";

		/// <summary>
		/// Separate strings from the HardwareBackKey pair above; mixing the two splits one action
		/// across two event names.
		/// </summary>
		public const string Event_HardKeyBackPressed="HardKeyBackPressed";
		public const string Event_HardKeyMenuPressed="HardKeyMenuPressed";

		public const string Event_Param_Leaderboards="Leaderboards";
		public const string Event_Param_Achievements="Achievements";
		public const string Event_Param_Upgrades="Upgrades";

		public const string Event_Settings="Settings";
		public const string Event_AboutSprocket="AboutSprocket";
		public const string Event_FacebookPage="FacebookPage";
		public const string Event_TwitterPage="TwitterPage";
		
		public const string Event_ReportIssue="ReportIssue";
		public const string Event_RateApp="RateApp";
		public const string Event_Survey="ShowSurvey";
		public const string Event_Credits="Credits";
		public const string Event_PrivacyPolicy="PrivacyPolicy";
		
		public const string Event_WordGamesLangChanged="WordGamesLangChanged";
		public const string param_Language="language";
		
		public const string Event_ShowPanel="ShowPanel";
		public const string Event_HidePanel="HidePanel";

		//can be used as params
		public const string Event_ShowPanelFormat="ShowPanel_{0}"; //the {0} is the name of the panel
		public const string Event_HidePanelFormat="HidePanel_{0}"; //the {0} is the name of the panel

		public const string Event_ExitSceneFormat="ExitScene:{0}"; //the {0} is the name of the current screen

		/// <summary>
		/// Two placeholders, panel then scene, e.g. "HeartsPanel:&lt;scene&gt;", keeping same-named
		/// panels in different scenes apart.
		/// </summary>
		public const string Event_PanelInSceneFormat="{0}:{1}"; //the "{0}" is the panel's name the "{1}" is the scene where it appeared. user can exit a panel by pressing menu during the game, this is how it's distinguished from other panels with the same name, eg HeartsPanel can show up in the game scene and also in the results scene 
		
		//panels for up-sell messages
		public const string Event_UpsellPanelShown_DailyBoost="UpsellPanelShown_DailyBoost";
		public const string Event_UpsellPanelShown_FBConnect="UpsellPanelShown_FBConnect";

		public const string Event_PromptPanelShown_TryDailyBoost="PromptPanelShown_TryDailyBoost";
		public const string Event_UpsellPanelResponse_Convert="UpsellPanelResponse_Convert";
		public const string Event_UpsellPanelResponse_Abort="UpsellPanelResponse_Abort";

		//panels for try-for-free up-sell messages
		public const string Event_TryFeatureForFree="TryFeatureForFree";
		public const string Event_WatchVideoForTrial="WatchVideoForTrial";
		public const string Event_NoticeShown_DailyBoostNowAvailThroughFB="NoticeShown_DailyBoostNowAvailThroughFB";
		
		//energy/no more stable energy events
		public const string Event_NotEnoughEnergy="NotEnoughEnergy";
		public const string Event_RefillEnergyUsingAds="RefillEnergyUsingAds";
		public const string Event_WatchAdForTokenReward="WatchAdForTokenReward";
		public const string Event_WatchAnotherAdForRewardGeneric="WatchAnotherAdForReward";
		public const string Event_WatchAnotherAdForTokenReward="WatchAnotherAdForTokenReward";
		public const string Event_WatchAnotherAdForEnergyReward="WatchAnotherAdForEnergyReward";
		public const string Event_WatchAnotherAdForTokenRewardResult="WatchAnotherAdForTokenRewardResult";
		public const string Event_WatchAnotherAdForEnergyRewardResult="WatchAnotherAdForEnergyRewardResult";

		public const string Event_EnergyRefilledUsingAds="EnergyRefilledUsingAds";
		public const string Event_EnergyNotRefilledUsingAds="EnergyFailedToRefillUsingAds";
		public const string Event_EnergyRefillNotEnoughAds="EnergyRefillNotEnoughAds";

		public const string Event_TokenRewardUsingAdsSuccess="TokenRewardUsingAdsSuccess";
		public const string Event_TokenRewardUsingAdsFailure="TokenRewardUsingAdsFailure";
		public const string Event_TokenRewardUsingAdsNotEnoughAds="TokenRewardUsingAdsNotEnoughAds";
		
		/// <summary>
		/// Kept separate from the token and energy "NotEnoughAds" events, which concern the ad
		/// allowance rather than playback availability.
		/// </summary>
		public const string Event_NotEnoughAdsGeneric="NotEnoughAds"; //when the user attempted to watch an ad, had some ads doubts, still has enough ads but none are available for playback
		
		//game mode selection
		public const string Event_ToggleGameMode="ToggleGameMode";
		public const string Event_ToggleGameModeFormat="ToggleGameMode_{0}";

		public const string Event_EquipPetbot="EquipPetbot";
		public const string Event_UnequipPetbot="UnequipPetbot";
		public const string Event_PetbotEquipped="PetbotEquipped";
		public const string Event_PetbotUnequipped="PetbotUnequipped";
		
		public const string Event_UnlockPetbotRank="UnlockPetbotRank"; //when a petbot chip is unlocked

		public const string Event_GraphUpdated="GraphUpdated"; //upon updating the skill graph. data sent will be backend info
		
		//action parameter values and keys
		public const string param_Energy="energy"; //Energy
		public const string param_EnergyMax="max_energy"; //MaxEnergy
		public const string param_EnergyCost="energy_cost"; //EnergyCost
		/// <summary>
		/// The context value is compared between shows, so it should stay stable for the same
		/// referrer.
		/// </summary>
		public const string param_Context="context"; //when deciding whether to repeat an upsell panel, it checks if the referrer has differed
		public const string param_Level="level"; //game level
		public const string param_XP="xp"; //for stats
		public const string param_SkillIndex="skill_index"; //for stats
		
		public const string param_UIName="ui_name";
		public const string param_UIType="ui_type";
		public const string param_Scene="scene"; //can be main menu, game, results, etc
		public const string param_CurrentScene="current_scene"; //can be main menu, game, results, etc
		public const string param_Referrer="referrer";
		public const string param_Caller="caller";
		public const string param_Action="action";
		public const string param_HasRemainingFastForward="has_remaining_ff";
		public const string param_Tooltip="tooltip";
		public const string param_PetbotID="petbot_id";
		public const string param_PetbotRank="petbot_rank";
		public const string param_Panel="panel";
		public const string param_ActionType="action_type";
		public const string param_Feature="feature";
		public const string param_NotificationContext="notification_context";
		//param values
		public const string paramValue_CurrentPetbotRank="current_petbot_rank";

		public const string paramValue_ActionTypePress="press";
		public const string paramValue_ActionTypeBackButton="back_button";
		public const string paramValue_ActionTypeAuto="auto";
		public const string paramValue_ActionTypeAuto_InvalidState="auto_invalidState";
		public const string paramValue_ActionTypeGuidedFlow="guided_flow";
		public const string paramValue_ActionTypeFBShare="fb_share";
		public const string paramValue_ActionTypePadlockPress="padlock_press";

		public const string paramValue_ConfirmQuit="ConfirmQuit";
		public const string paramValue_CancelQuit="CancelQuit";

		public const string paramValue_Confirm="Confirm";
		public const string paramValue_Cancel="Cancel";

		public const string paramValue_Period="period";
		public const string paramValue_PeriodWeek="week";
		public const string paramValue_PeriodMonth="month";

		public const string paramValue_GraphSkill="skill";
		/// <summary>
		/// Skill and period are formatted into separate values, e.g. "Skill_&lt;skill&gt;" and
		/// "Period_week".
		/// </summary>
		public const string paramValue_GraphSkillFormat="Skill_{0}";
		public const string paramValue_GraphPeriodFormat="Period_{0}";
		
		//random params
		public const string paramValue_TotalSyncCommands="total_commands"; 
		public const string paramValue_IsUnlocked="is_unlocked"; 

		public const string paramValue_NormalMode="Normal";
		public const string paramValue_RelaxedMode="Relaxed";
		public const string paramValue_InsaneMode="Insane";
		
		//misc and special referrers
		public const string value_Referrer_MainMenuEnergyArea="MainMenuEnergyAreaBtn";
		public const string value_Referrer_MinigameAvailButton="MinigameAvailabilityBtn";
		/// <summary>
		/// Referrer formats carry the source after a colon, e.g.
		/// "TapMinigameNoEnergy:&lt;minigame&gt;".
		/// </summary>
		public const string value_Referrer_MinigameNoEnergyFormat="TapMinigameNoEnergy:{0}";
		public const string value_Referrer_PlayAgainNoEnergyFormat="PlayAgainNoEnergy:{0}";
		public const string value_Referrer_PlayLockedModeFormat="PlayLockedMode:{0}";
		public const string value_Referrer_CloseActivePanelFormat="CloseActivePanelToOpen:{0}";
		public const string value_Referrer_StatusBar="StatusBar";
		public const string value_Referrer_LangDetection="DeviceLangDetection";
		
		public const string value_Referrer_ResultsBtnDuplicator="ResultsBtn_Duplicator";
		
		public const string value_Referrer_HeartsPanelEnergyButton="HeartsPanel_EnergyButton";
		public const string value_Referrer_MinigameInstructions="MinigameInstructions";
		public const string value_Referrer_MinigameStatsBtn="MinigameStatsBtn";
		public const string value_Referrer_MinigameIcon="MinigameIcon";
		public const string value_Referrer_MinigameResultsHeartSocket="MinigameResultsHeartSocket";
		
		//for petbot inventory
		public const string value_Referrer_InventorySocket="InventorySocket";
		public const string value_Referrer_PetbotIcon="PetbotIcon";
		public const string value_Referrer_GraphBtn="graph_button";
		public const string value_Referrer_SkillRoller="skill_roller";

		//for AB testing clients
		public const string value_Referrer_OfferBanner="offer_banner";
		public const string value_Referrer_Offer="offer";
		public const string value_Referrer_PromoEvent="promo_event";

		//results panel
		public const string value_Referrer_PlayAgain="Results_PlayAgain";
		public const string value_Referrer_LockedGameMode="LockedGameMode";

		/*----- monetization stats START-----*/
		
		//unlocking items with tokens
		public const string Event_UnlockItem="UnlockItem";
		public const string Event_PurchaseIAP="PurchaseIAP";

		public const string Event_ItemUnlocked="ItemUnlocked";
		public const string Event_ItemCollected="ItemCollected";
		public const string Event_ItemUnlockedNth_Format="ItemUnlocked_{0}";
		public const string Event_ItemPurchased="ItemPurchased";
		public const string Event_ItemRestored="ItemRestored";
		public const string Event_ItemPurchasedNth_Format="ItemPurchased_{0}";
		public const string Event_AttemptingUndeliveredIAPPurchase="AttemptingUndeliveredIAPPurchase";
		
		//IAP events
		public const string Event_RestoreIAPS="RestoreIAPs";
		public const string Event_TransactionFailed="TransactionFailed";
		
		/*----- monetization stats END-----*/

		public const string Referrer="AppLaunchReferrer";

		public const string Event_GameScore_Format="Score_{0}";
		public const string Event_InsaneRoundLevels_Format="InsaneRoundLevelsReached_{0}";
		public const string Event_StarsEarned_Format="StarsEarned_{0}";

		public const string Event_MiniGameDuration_Format="MiniGameDuration_{0}";


		//parameter and event names for game performance stats
		public const string Event_Flawless="Flawless";
		public const string Event_SkillRankIncreased="SkillRankIncreased";
		public const string Event_SkillRankDecreased="SkillRankDecreased";
		public const string Event_LevelIncreased="LevelIncreased";
		public const string Event_LevelDecreased="LevelDecreased";
		public const string Event_LevelRewardsCollected="LevelRewardsCollected";
		public const string Event_DailyReward="DailyReward";

		//help events
		public const string Event_TooltipShown="TooltipShown";

		//offer banner
		public const string Event_OfferBannerShown="OfferBannerShown";
		public const string Event_OfferBannerHidden="OfferBannerHidden";

		//tutorial
		public const string Event_TutorialSectionComplete="TutorialSectionComplete";
		public const string Event_TutorialStepComplete="TutorialStepComplete";

		//beta testing survey
		public const string Event_MainMenuBetaSurveyPressed="BetaSurveyPressed";
		public const string Event_BetaTakeNow="BetaSurveyTakeNow";
		public const string Event_BetaTakeLater="BetaSurveyTakeLater";


		public const string param_Game="game";
		public const string param_GameMode="game_mode";
		public const string param_DifficultyType="difficulty_type";
		/// <summary>
		/// Distinct from param_DifficultyType; the game_diff_mode key takes the Normal, Relaxed or
		/// Insane mode values below.
		/// </summary>
		public const string param_GameDifficultyMode="game_diff_mode";
		public const string param_StartingSkillRank="starting_skill_rank";
		public const string param_ScoreApprox="score_approx";
		public const string param_Score="score";
		public const string param_BestScoreWorkout="best_workout_score";
		public const string param_LastMinigameScore="last_minigame_score";
		public const string param_StarsFloat="stars_float";
		public const string param_Stars="stars";
		public const string param_GameLevel="game_level";
		public const string param_InsaneLevels="insane_levels";
		public const string param_Flawless="flawless";
		public const string param_Before="previous_value";
		public const string param_After="new_value";
		public const string param_EventType="event_type";
		public const string param_Offer="offer";

		/// <summary>
		/// Values for a timed or untimed flag; lower case, unlike the capitalized mode values
		/// above.
		/// </summary>
		public const string paramValue_Timed="timed";
		public const string paramValue_Untimed="untimed";

		public const string paramValue_Normal="normal";
		public const string paramValue_Insane="insane";

		public const string param_AvgScoreRatio="score_to_avg_ratio";
		public const string param_BestScoreRatio="score_to_best_ratio";
		public const string param_AvgBonusLevelRatio="bonus_level_to_avg_ratio";
		
		public const string param_PlaySessionIndex="play_session_index";
		public const string param_MinigameOrder="minigame_order_in_session";
		
		public const string param_ResourceUsed="resource_used";
		public const string param_Personalized="personalized";
		
		public const string param_TimesPlayedMinigame="times_played_minigame";
		public const string param_TimesPlayedAnyMinigame="times_played_any_minigame";

		public const string param_Tokens="tokens";
		public const string param_TokensAfter="tokens_after";
		public const string param_Tokens_Time="tokens_time";

		public const string param_GamingNetwork="game_service";

		public const string param_Duration="duration_sec";
		public const string param_DurationMinutes="duration_minutes";

		//tutorial
		public const string param_TutorialSection="section";//the level number, incremented only upon completion of the level. 0 means player is still in level 1
		/// <summary>
		/// Zero means no question attempted yet; the value rises during play, not only on
		/// completion.
		/// </summary>
		public const string param_TutorialStep="step";//the current question number, it's incremented as the player plays. 0 means no questions have been attempted

		public const string param_TotalGames="total_games";
		public const string param_TotalSessions="total_sessions";

		public const string param_DaysSinceLaunch="day_span";
		public const string param_Day="day";

		public const string param_Result="result";
		public const string param_ShowInstructions="show_instructions";

		public const string Event_AppStarted="AppStarted"; //parameters: "referrer"
		public const string Event_AppReady="AppReady";
		public const string Event_FirstLaunch="FirstLaunch";
		public const string Event_FreshPlayer="FreshPlayer";

		//pre-loading analytics
		public const string Event_PreloadingProgress="PreloadingProgress"; //params: "progress"; max="progress format". progress format:   "8761".2 ie. "87.61"

		public const string Event_GenericFlowEvent="GenericFlowEvent";//for medium-importance non-mandatory events related to the starting up flow, or just for debugging purposes
		
		public const string Event_ACBv1UserMigrated ="ACBv1UserMigrated";
		public const string Event_ACBv1PayingUserMigrated ="ACBv1PayingUserMigrated";
		public const string Event_ACBv1NonPayingUserMigrated ="ACBv1NonPayingUserMigrated";
		public const string Event_ACBv1PayingUserRestoredPurchases ="ACBv1PayingUserRestoredPurchases";

		public const string Event_NotificationReceived="NotificationReceived"; //with param notification_context
		public const string Event_AppGainedFocusByNotification="AppGainedFocusByNotification"; 
		public const string Event_AppLaunchedByNotification="AppLaunchedByNotification";  //param: referrer , value: notification context

		//flag analytics
		public const string Event_UserFlagSetTrue = "UserFlagSetTrue"; //param flag_id, indicates the flag in the user_flags table that has been set to True by the user for the first time

		//Luminus error table events
		public const string LuminusError="LuminusError";

		//rate app prompts
		public const string Event_RateApp_UserAskedIfEnjoying="RateApp_UserAskedIfEnjoyingGame";
		public const string Event_RateApp_UserEnjoyingYes="RateApp_UserIsEnjoyingGame";
		public const string Event_RateApp_UserEnjoyingNo="RateApp_UserIsNotEnjoyingGame";

		public const string Event_RateApp_UserAskedToRate="RateApp_UserAskedToRateGame";
		public const string Event_RateApp_UserWillRateGame="RateApp_UserWillRateGame";
		public const string Event_RateApp_UserWillNotRateGame="RateApp_UserWillNotRateGame";

		public const string Event_RateApp_UserAskedToGiveFeedback="RateApp_UserAskedToGiveFeedback";
		public const string Event_RateApp_UserWillGiveFeedback="RateApp_UserWillGiveFeedback";
		public const string Event_RateApp_UserWillNotGiveFeedback="RateApp_UserWillNotGiveFeedback";

		public const string Event_RateApp_PromptAllowed="RateApp_PromptAllowed";
		public const string Event_RateApp_PromptBlocked="RateApp_PromptBlocked";

		public const string param_RateApp_BlockingRule="blocking_rule";
		public const string param_RateApp_AllowingRule="allowing_rule";
		public const string param_RateApp_TotalPrompts="total_prompts";
		public const string param_RateApp_TotalVersionsRated="total_versions_rated";
		public const string param_RateApp_SignificancePoints="significance_points";

		//migration
		public const string Event_MigrationStepStarted_format="Migration_{0}_StepStarted"; //"{0}" would be the step name		
		public const string Event_MigrationCompletedWithSuccess_format="Migration_{0}_CompletedWithSuccess"; //"{0}" would be the step name		
		public const string Event_MigrationError_format="Migration_{0}_Error"; //will deliver message as message_text
		public const string Event_MigrationParams_format="Migration_{0}_Params"; //will deliver many parameters
		/// <summary>
		/// Same "step" key as param_TutorialStep; migration and tutorial events share this key
		/// name.
		/// </summary>
		public const string Param_migrationStep="step"; //used by migration system

		public const string Event_FacebookShare="FacebookShare";
		public const string Event_FacebookShareComplete="FacebookShareComplete";

		public const string Event_DisplayAd="DisplayAd";
		public const string Event_AdDisplayAttempt="AdDisplayAttempt";
		public const string Event_AdDisplayBlocked="AdDisplayBlocked";
		/// <summary>
		/// Event names and values differ here ("AdDisplaySuccess", "AdDisplayFailure"); queries
		/// must use the values.
		/// </summary>
		public const string Event_AdDisplayed="AdDisplaySuccess";
		public const string Event_AdSkipped="AdSkipped";
		public const string Event_AdNotDisplayed="AdDisplayFailure";
		public const string Event_AdDisplayAttemptsStopped="AdDisplayAttemptsStopped";
		public const string Event_AdWillRetry="AdWillRetry";
		
		public const string Event_RewardedVideoDisplay="RewardedVideoDisplayAttempt";
		public const string Event_RewardedVideoDisplayed="RewardedVideoDisplayed";
		public const string Event_RewardedVideoBlocked="RewardedVideoBlocked";
		public const string Event_RewardedVideoComplete="RewardedVideoComplete";
		public const string Event_RewardedVideoSkipped="RewardedVideoSkipped";

		//custom analytics parameter events
		public const string Event_AchievementCompleted="AchievementCompleted"; //when an achievement is completed
		public const string Event_SprocketSpeech="SprocketSpeech"; //at the moment of Sprocket talking and we know the text (but the user won't know)
		public const string ABvalues="AB_values";
		public const string ResetStoredABModes="AB_ResetValues";

		//param keys
		public const string params_Item="item";

		public const string params_Mode="mode";
		public const string params_Session="session";
		public const string param_Achievement="achievement";
		public const string param_SpeechID="speech_id";
		public const string params_Result="result";

		public const string params_AdPlacement="placement";
		public const string params_AdNetwork="network";
		public const string params_Message="message";
		public const string params_Reward="reward";
		public const string params_AdsTotal="ads_total";
		public const string params_AdsShown="ads_shown";
		public const string params_AnalyticsService="analytics_service";
		public const string params_Flag="flag_id";
		public const string params_Addon="addon";
		/// <summary>
		/// Both variant keys equal "variant"; they must not be sent in the same event or one
		/// overwrites the other.
		/// </summary>
		public const string param_PetbotPanelVariant = "variant";
		public const string param_DBTryPanelVariant = "variant";

		/// <summary>
		/// Capitalized values, unlike most parameter keys here, which are snake_case.
		/// </summary>
		public const string param_Report="Report";
		public const string param_Send="Send";
		public const string param_Cancel="Cancel";

	}
}
