/*
 * Gathers the event names, parameter keys and parameter values used for DeltaDNA analytics events,
 * and maps game resources to the category strings reported for them. The constants carry no state,
 * and AllEvents gathers every event name into a new list on each read. Each category method looks
 * the resource up through Luminus, wraps it in FriendlyGameResource and runs an ordered chain of
 * trait and name tests in which the first match wins, falling back to "Misc". GenericProductType
 * and ItemType share the IsPaidEnergy, IsFreeEnergy and IsPaidTokens predicates, and the product
 * creator calls ItemType to label item entries.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
    /// <summary>
    /// Event and param names we're sending to DeltaDNA.
    /// </summary>
    public static class DDNAConsts
    {
        /// <summary>
        /// Being const, these and every other constant in this class are copied into calling code
        /// at compile time. Changing a value here therefore needs every referencing assembly
        /// rebuilt before it takes effect there.
        /// </summary>
        public const int MAX_MINIGAMES_FOR_SENDING_ANSWER = 3;
        public const int MAX_ANSWERS_PER_MINIGAME = 3;
                
        //============================================
        // IN-APP EVENTS
        public const string Event_FlowEvent = "flowEvent";
        /// <summary>
        /// The values below are the event names actually sent. An event added here must also be
        /// added by hand to AllEvents, which lists each of these 23 names.
        /// </summary>
        public const string Event_NotificationEvent = "notificationEvent";
        public const string Event_SprocketSpeech = "sprocketSpeech";
        public const string Event_MinigamePrepared = "minigamePrepared";
        public const string Event_MinigameStarted = "minigameStarted";
        public const string Event_MinigameAnswer = "minigameAnswer";
        public const string Event_InGameAction = "inGameAction";
        public const string Event_MinigameComplete = "minigameComplete";
        public const string Event_MinigameResultsInFinishedComposite = "minigameResultsInFinishedComposite";
        /// <summary>
        /// The sent name is "playAgain", shorter than the field name. Callers refer to the field,
        /// so changing the string changes the reported event name everywhere at once.
        /// </summary>
        public const string Event_PlayAgainPressed = "playAgain";
        public const string Event_ImportanUserEvent = "importantUserEvent";
        public const string Event_EventPromoActionComplete = "eventPromoActionComplete";
        public const string Event_LevelUpReached = "levelUpReached";
        public const string Event_SkillRankChanged = "skillRankChanged";
        public const string Event_DailyRewardsEarned = "dailyRewards";
        public const string Event_AdEvent = "adEvent";
        public const string Event_NotEnoughEnergy = "notEnoughEnergy";
        public const string Event_TransactionFailed = "transactionFailed";
        public const string Event_RateAppAction = "rateAppAction";
        public const string Event_TutorialSectionComplete = "tutorialSectionComplete";
        public const string Event_TutorialStepComplete = "tutorialStepComplete";
        public const string Event_PetbotEquipped = "petbotEquipped";
        public const string Event_PetbotUnequipped = "petbotUnequipped";

        // event params        
        public const string param_FlowEventID                    = "flow_event_id";
        public const string param_PromoEventID                   = "promo_event_id";
        public const string param_SpeechID                       = "speech_id";        
        /// <summary>
        /// This key doubles as a resource trait name. GenericProductType and ItemType both test
        /// HasTrait(param_Game) to return "Minigame", so changing this value also changes which
        /// resources get that category.
        /// </summary>
        public const string param_Game                           = "minigame";
        public const string param_Score                          = "score";
        public const string param_Stars                          = "stars";
        public const string param_StarsComplete                  = "stars_complete";
        public const string param_Accuracy                       = "accuracy";
        public const string param_Flawless                       = "flawless";
        public const string param_CorrectAnswers                 = "correct_answers";
        public const string param_WrongAnswers                   = "wrong_answers";
        public const string param_InsaneRoundsReached            = "insane_rounds_reached";
        public const string param_Duration                       = "duration_sec";
        public const string param_ReactionFactor                = "reaction_factor";
        public const string param_TokensEarned                   = "tokens_earned";
        /// <summary>
        /// This value is reused beyond event parameters. GenericProductType counts the VirtualWorth
        /// entries named by it, and IsFreeTokens matches a resource whose name equals it, so
        /// editing it changes token classification too.
        /// </summary>
        public const string param_Tokens                         = "tokens";
        public const string param_XPEarned                       = "xp_earned";
        public const string param_InGameAction                   = "in_game_action";        
        public const string param_FailureReason                  = "failure_reason";
        public const string param_ResponseStatus                 = "response_status";        
        public const string param_NotificationActionType         = "notification_action_type";
        public const string param_NotificationContext            = "notification_context";
        public const string param_NotificationSource             = "notification_source";
        public const string param_TempScore                      = "temp_score";
        public const string param_TempStars                      = "temp_stars";
        public const string param_TempLastAnswer                 = "temp_last_answer";
        public const string param_TempCorrectAnswers             = "temp_correct_answers";
        public const string param_TempWrongAnswers               = "temp_wrong_answers";
        public const string param_TempDuration                   = "temp_duration_sec";
        public const string param_TempReactionFactor             = "temp_reaction_factor";
        public const string param_TotalPlayTime                  = "total_play_time_sec";
        public const string param_SessionElapsedTime             = "time_elapsed_active_ms";
        public const string param_TotalTimeCumulative            = "time_active_cumulative_sec";
        public const string param_DaySpan                        = "day_span";
        public const string param_TimesPlayedMinigame            = "times_played_minigame";
        public const string param_TimesPlayedAnyMinigame         = "times_played_any_minigame";
        public const string param_TimesPlayedQuickGame           = "times_played_quickgame";
        public const string param_TimesPlayedDailyBoost          = "times_played_dailyboost";
        public const string param_TimesPlayedCustomWorkout       = "times_played_customworkout";
        public const string param_Session                        = "session";
        public const string param_userEnergy                     = "user_energy";
        public const string param_maxEnergy                      = "max_energy";
        public const string param_petbotCrystals                 = "petbot_crystals";
        public const string param_fbConnectionStatus             = "fb_status";
        /// <summary>
        /// The sent key reads "brimenex_status", which differs from the field name. The value, not
        /// the field name, is what appears in the data.
        /// </summary>
        public const string param_dradatiaConnectionStatus        = "brimenex_status";
        public const string param_GameDifficultyModeInsanity     = "game_difficulty_mode_insanity";
        public const string param_GameDifficultyModeTime         = "game_difficulty_mode_time";
        /// <summary>
        /// The sent key is "energy_resource", not a name derived from the field.
        /// </summary>
        public const string param_ResourcesUsed                  = "energy_resource";
        public const string param_StartingSkillRank              = "starting_skill_rank";
        public const string param_EndingSkillRank                = "ending_skill_rank";
        public const string param_StartingLevel                  = "starting_level";
        public const string param_EndingLevel                    = "ending_level";
        public const string param_MinigameOrder                  = "minigame_order_in_session"; // dash-almost/action boosts: which position is the minigame in the selected selection [1,2,3]
        public const string param_SessionMode                    = "session_mode"; // quickplay, dash-almost/action boost
        public const string param_PlaySessionIndex               = "play_session_index";
        public const string param_MinigameStartingSkillIndex     = "minigame_starting_skill_index";
        public const string param_MinigameEndingSkillIndex       = "minigame_ending_skill_index";
        public const string param_TutorialSection                = "tutorial_section";
        public const string param_TutorialStep                   = "tutorial_step";
        public const string param_UnlockOrder                    = "unlock_order";
        public const string param_PurchaseOrder                  = "purchase_order";
        public const string param_Context                        = "context";
        public const string param_EnergyCost                     = "energy_cost";
        public const string param_AdEventType                    = "ad_event_type";
        public const string param_AdNetwork                      = "ad_network";
        public const string param_AdPlacement                    = "ad_placement";
        public const string param_AdReward                       = "ad_reward";
        public const string param_TotalAdsForReward              = "total_ads_for_reward";
        public const string param_CurrentAdIndexForReward        = "current_ad_index_for_reward";
        public const string param_PetbotID                       = "petbot_id";
        public const string param_PetbotRank                     = "petbot_rank";
        public const string param_TotalPetbotsEquipped           = "total_petbots_equipped";
        /// <summary>
        /// Format string that takes a slot index. For example, string.Format with 2 gives
        /// "petbot_inventory_slot2", so each inventory slot becomes its own key.
        /// </summary>
        public const string param_PetbotInventorySlot_format     = "petbot_inventory_slot{0}";
        public const string param_GenericProductType             = "generic_product_type";
        public const string param_Error                          = "error_id";
        public const string param_Panel                          = "panel";        
        public const string param_MigrationStep                  = "migration_step";
        public const string param_CustomParamID                  = "custom_param_id";
        public const string param_CustomParamValue               = "custom_param_value";
        public const string param_UIScene                        = "ui_scene";
        public const string param_LuckySpinState                 = "lucky_spin_state";
        public const string param_LuckySpinPrize                 = "lucky_spin_prize";                
        public const string param_RateAppActionID                = "rate_action_id";
        public const string param_RateAppTotalPrompts            = "rate_total_prompts";
        public const string param_RateAppSignificancePoints      = "rate_significance_points";
        public const string param_RateAppTotalVersionsRated      = "rate_total_versions_rated";
        public const string param_iOSLegacyUserProfileType       = "ios_legacy_user_profile_type";   // source: AP-35471
        public const string param_EnergyExtensionPurchased       = "energy_extensions_purchased";    // source: AP-35621
        public const string param_EternalHeartsPurchased         = "eternal_hearts_purchased";       // source: AP-35621
        public const string param_EnergyRefillsPurchased         = "energy_refills_purchased";       // source: AP-35621
        public const string param_MonthlyPremiumsPurchased       = "monthly_premiums_purchased";     // source: AP-35621
        public const string param_TokenBundlesPurchased          = "token_bundles_purchased";        // source: AP-35621

        // available values for param_iOSLegacyUserProfileType
        public const string paramValue_iOSLegacyUserProfileTypePaying   = "PAYING";
        public const string paramValue_iOSLegacyUserProfileTypeNonPaying = "NON_PAYING";

        public const string paramValue_ui_type_none                 = "None";       
        public const string paramValue_ui_action_press              = "press";
        public const string paramValue_ui_action_tutorial           = "tutorial";
        /// <summary>
        /// The ui_action values are lower case, while the ui_type values "None" and "tooltip" mix
        /// cases. The strings are sent exactly as written, so keep their case when comparing.
        /// </summary>
        public const string paramValue_ui_action_auto               = "auto";
        public const string paramValue_ui_type_tooltip              = "tooltip";
        /// <summary>
        /// Format string that takes one argument. For example, string.Format with "Energy" gives
        /// "UpsellFocus_Energy".
        /// </summary>
        public const string paramValue_ui_type_UpsellFocusFormat    = "UpsellFocus_{0}";
        public const string paramValue_CurrentUserCount             = "currently_in_user_state";
        public const string paramValue_Reason                       = "reason";
        public const string paramValue_Progress                     = "progress";
        public const string paramValue_CurrentPetbotRank            = "current_petbot_rank";
        public const string paramValue_FailureReasonRequirementsNotMet = "requirements_not_met";
        public const string paramValue_FailureReasonMisc = "generic_reason";
        public const string paramValue_FailureReasonIAPsNotSupported = "iaps_not_supported";
        public const string paramValue_ResponseStatusNotAvailable = "not_available";
        public const string paramValue_StatsUnlockStatus = "stats_unlock_status";
        public const string paramValue_StatusLocked = "locked";
        public const string paramValue_StatusUnlocked = "unlocked";
        public const string paramValue_ShownAds = "shown_ads";
        public const string paramValue_ShownAdsPercent = "shown_ads_percent";

        /// <summary>
        /// Upper case, like the iOS profile type values above, unlike most other values in this
        /// class.
        /// </summary>
        public const string paramValue_NotificationSourceLocal  = "LOCAL";
        public const string paramValue_NotificationSourcePush   = "PUSH";

        //AP-17508 Analytics - Track User's Selection of Watching an Ad for Tokens
        public const string UIAction_DoWatchAnotherAdForTokenReward 	= "DoWatchAnotherAdForTokens";
        /// <summary>
        /// Each reward kind has a Do and a DoNot value, so the player's choice is reported as one
        /// of a pair.
        /// </summary>
        public const string UIAction_DoNotWatchAnotherAdForTokenReward 	= "DoNotWatchAnotherAdForTokens";
        public const string UIAction_DoWatchAnotherAdForEnergyReward 	= "DoWatchAnotherAdForEnergy";
        public const string UIAction_DoNotWatchAnotherAdForEnergyReward = "DoNotWatchAnotherAdForEnergy";

        // possible flowEvent_** values
        public const string FlowEvent_AppStarted                            = "AppStarted";
        /// <summary>
        /// Each flow event is a single string. The "Preloading:" prefix on the loading-stage
        /// values, from asset progress through SyncFailed, gives them a shared name stem.
        /// </summary>
        public const string FlowEvent_AnalyticsServiceStarted               = "AnalyticsServiceStarted";
        public const string FlowEvent_LoadingAssetsLoadingProgress         = "Preloading:AssetLoadingProgress"; // 100 events, one for each tick IN the bar        
        public const string FlowEvent_LoginComplete                         = "Preloading:LoginComplete";
        public const string FlowEvent_StandardStateLoadingComplete          = "Preloading:StateLoaded";
        public const string FlowEvent_SyncStarted                           = "Preloading:SyncStarted";
        public const string FlowEvent_SyncComplete                          = "Preloading:SyncComplete";
        public const string FlowEvent_SyncFailed                            = "Preloading:SyncFailed";
        public const string FlowEvent_AppReady                              = "AppReady";
        public const string FlowEvent_FirstLaunch                           = "FirstLaunch";
        public const string FlowEvent_FreshPlayer                           = "FreshPlayer";
        public const string FlowEvent_DailyBoostInitiated                   = "DailyBoostInitiated"; //fired at the start of action, before any UI is rendered
        public const string FlowEvent_DailyBoostBeginButtonShown            = "DailyBoostBeginButtonShown"; //fired when a player actually sees the WOD
        public const string FlowEvent_SingleResultsAnimsHalfComplete        = "SingleResultsAnimsHalfComplete"; //fired after tokens have been displayed/added (accounting for all rewards)
        public const string FlowEvent_ButtonsAppearedInSingleResults        = "ButtonsAppearedInSingleResults"; //just after buttons have become clickable
        public const string FlowEvent_ButtonsAppearedInCompositeResults     = "ButtonsAppearedInCompositeResults"; //just after buttons have become clickable
        public const string FlowEvent_DailyBoostUpsellShown                 = "DailyBoostUpsellShown";
        public const string FlowEvent_FBConnectUpsellShown                  = "FBConnectUpsellShown";
        /// <summary>
        /// Unlike its neighbours, this value carries the "FlowEvent_" prefix inside the string
        /// itself, so it is sent with that prefix.
        /// </summary>
        public const string FlowEvent_TryDailyBoostPromptShown              = "FlowEvent_TryDailyBoostPromptShown";
        public const string FlowEvent_UpsellPanelResponse_Convert           = "UpsellPanelResponse_Convert";
        public const string FlowEvent_UpsellPanelResponse_Abort             = "UpsellPanelResponse_Abort";
        public const string FlowEvent_DailyBoostNowAvailThroughFBNoticeShown = "DailyBoostNowAvailThroughFBNoticeShown";
        public const string FlowEvent_LuckySpinButtonPressed                = "LuckySpinButtonPressed";
        public const string FlowEvent_LuckySpinHandlePressed                = "LuckySpinHandlePressed";
        public const string FlowEvent_LuckySpinWheelStarted                 = "LuckySpinWheelStarted";
        public const string FlowEvent_LuckySpinPrizeCollected               = "LuckySpinPrizeCollected";
        public const string FlowEvent_LuckySpinGrandPrizeCollected          = "LuckySpinGrandPrizeCollected";
        public const string FlowEvent_MigrationStepStarted                  = "MigrationStepStarted";
        public const string FlowEvent_MigrationCompleted                    = "MigrationCompleted";
        public const string FlowEvent_MigrationError                        = "MigrationError";
        // possible sprocketSpeech_** values
        public const string SprocketSpeech_DailyBoostIntro = "DailyBoost_Intro";
        public const string SprocketSpeech_DailyBoostFirstGame = "DailyBoost_FirstGame";

        /// <summary> Returns a new list holding every in-app event name.</summary>
        public static IList<string> AllEvents
        {
            // Builds a new list on every read, so a caller that adds or removes entries changes
            // only its own copy. Hold the result rather than reading this in a loop.
            get
            {
                // Entries follow declaration order except that NotEnoughEnergy comes before
                // AdEvent. Code that needs a particular event should match on the name, not on its
                // position.
                return new List<string>()
                {
                    Event_FlowEvent,
                    Event_NotificationEvent,
                    Event_SprocketSpeech,
                    Event_MinigamePrepared,
                    Event_MinigameStarted,
                    Event_MinigameAnswer,
                    Event_InGameAction,
                    Event_MinigameComplete,
                    Event_MinigameResultsInFinishedComposite,
                    Event_PlayAgainPressed,
                    Event_ImportanUserEvent,
                    Event_EventPromoActionComplete,
                    Event_LevelUpReached,
                    Event_SkillRankChanged,
                    Event_DailyRewardsEarned,
                    Event_NotEnoughEnergy,
                    Event_AdEvent,
                    Event_TransactionFailed,
                    Event_RateAppAction,
                    Event_TutorialSectionComplete,
                    Event_TutorialStepComplete,
                    Event_PetbotEquipped,
                    Event_PetbotUnequipped
                };
            }
        }


        /// <summary>
        /// Gets the name of the resource as we'd want it to appear to anyone looking at the analytics.
        /// For example, analytics needs to break out specific types of free and premium energy.
        /// </summary>
        public static string GenericProductType( string _resourceID )
        {
            // The ID is looked up in Luminus first. An unknown ID gives an empty string instead of
            // a category, and this check runs before the DailyReward case.
            Brimenex.Resources.GameResource resource = Brimenex.Core.Luminus.Instance.GetResource( _resourceID );
            if (resource == null)
                return string.Empty;

            // DailyReward is reported under its own ID rather than run through the trait chain,
            // but only when Luminus knows it. Otherwise the empty string above is returned.
            if (_resourceID == "DailyReward")
            {
                return _resourceID;
            } 

            // Every other known resource goes through the ordered trait chain in the overload
            // below.
            return GenericProductType( resource );
        }

        /// <summary>
        /// Gets the name of the resource as we'd want it to appear to anyone looking at the analytics.
        /// For example, analytics needs to break out specific types of free and premium energy.
        /// </summary>
        public static string GenericProductType( Brimenex.Resources.GameResource _resource )
        {
            // The wrapper supplies the VirtualWorth lookup used below. The tests that follow run
            // in order and the first match decides, so a resource named "EnergyRefill" that also
            // has the "perk" trait is reported as PaidEnergy, not Perk.
            Brimenex.Content.Core.FriendlyGameResource resource = new Brimenex.Content.Core.FriendlyGameResource( _resource );

            if ( IsPaidEnergy( resource ) ) 
                return "PaidEnergy";

            if ( IsFreeEnergy( resource ) ) 
                return "FreeEnergy";

            if ( resource.HasTrait( "game-mode" ) )             
                return "GameMode";
            
            if ( resource.HasTrait( "legacy-item" ) )               
                return "LegacyItem";
            
            // Level is tested before Minigame, so a resource with both the "level" and "minigame"
            // traits is reported as Level.
            if (resource.HasTrait( "level" ) )
                return "Level";

            if ( resource.HasTrait( param_Game ) )
                return "Minigame";

            // Catches explicit free tokens, plus action rewards that are worth tokens. An
            // "action-reward" resource worth 50 tokens gives FreeTokens, while one worth 0 tokens
            // is not caught here and ends as Misc unless a later test matches; this overload has
            // no ActionReward category.
            if ( resource.HasTrait( "free-tokens" ) || (resource.HasTrait( "action-reward") && resource.VirtualWorth.GetResourceCount( param_Tokens ) > 0) )
                return "FreeTokens";

            // Checked by name before the paid-token test. IsPaidTokens also excludes this name, so
            // either order gives DurableTokenBoosters for it.
            if ( resource.Name == "TokensDuplicator" )
                return "DurableTokenBoosters";
            
            // Any resource with the "free-tokens" trait has already returned by this point, so in
            // practice this rests on the "tokens-store" trait.
            if ( IsPaidTokens(resource) )
                return "PaidTokens";
            
            if ( resource.HasTrait( "perk" ) )
                return "Perk";

            // Only resources that matched none of the named categories reach the consumable test,
            // and any other leftover is reported as Misc.
            if ( resource.HasTrait( Brimenex.Content.Core.ContextConsts.kTraitConsumable ) )
                return "MiscConsumable";

            return "Misc";
        }

        /// <summary>
        /// Runs the same kind of ordered first-match chain as GenericProductType, with differences.
        /// Free tokens are the "free-tokens" trait or the name "tokens", and an "action-reward"
        /// resource with no earlier match gets its own ActionReward category instead of being
        /// judged by its token worth. There is also no DailyReward shortcut or empty-string result
        /// here.
        /// </summary>
        public static string ItemType( Brimenex.Resources.IResource _resource )
        {
            // Traits are read from the Luminus copy looked up by name, not from the resource
            // passed in, so state on the passed object does not affect the category.
            Brimenex.Content.Core.FriendlyGameResource resource = GetResource( _resource );

            if ( IsPaidEnergy( resource ) ) 
                return "PaidEnergy";

            if ( IsFreeEnergy( resource ) )                 
                return "FreeEnergy";
            
            if ( resource.HasTrait( "game-mode" ) )             
                return "GameMode";
            
            if ( resource.HasTrait( "legacy-item" ) )                           
                return "LegacyItem";                                         
            
            if (resource.HasTrait( "level" ) )                                  
                return "Level";                                             
           
            if (resource.HasTrait( param_Game ) )
                return "Minigame";

            // Example: a resource named "tokens" is FreeTokens here even without the trait,
            // whereas GenericProductType has no name test for it.
            if ( IsFreeTokens( resource ) )
                return "FreeTokens";

            // Reads the name from the resource passed in. This is the same name used for the
            // Luminus lookup.
            if ( _resource.Name == "TokensDuplicator" )
                return "DurableTokenBoosters";
            
            if ( IsPaidTokens(resource) )
                return "PaidTokens";

            // Reached only by action rewards that matched nothing above, such as one lacking the
            // "free-tokens" trait. Their token worth is not consulted here.
            if ( resource.HasTrait( "action-reward" ) )                
                return "ActionReward";

            if ( resource.HasTrait( "perk" ) )                
                return "Perk";

            if ( resource.HasTrait( Brimenex.Content.Core.ContextConsts.kTraitConsumable ) )
                return "MiscConsumable";

            return "Misc";
        }

        /// <summary>
        /// We prepend "RateApp_" to our rate app event action IDs to make them
        /// unique from other UI triggered rate events within the analytics. This
        /// returns the action ID without the "RateApp_" prefix.
        /// </summary>
        public static string GetRateAppAction( string _rawActionID )
        {
            // Replace removes every occurrence, not only a leading one: "RateApp_Later" gives
            // "Later" and "Foo_RateApp_Bar" gives "Foo_Bar". A string without that text comes back
            // unchanged, and a null argument throws NullReferenceException.
            return _rawActionID.Replace( "RateApp_", string.Empty );
        }

        /// <summary>
        /// Each call builds a new wrapper, and the passed resource contributes only its Name.
        /// </summary>
        private static Brimenex.Content.Core.FriendlyGameResource GetResource( Brimenex.Resources.IResource _resource )
        {
            // get clean gameResource from dradatia
            return new Brimenex.Content.Core.FriendlyGameResource( Brimenex.Core.Luminus.Instance.GetResource( _resource.Name ) );
        }

        public static bool IsPaidTokens( Brimenex.Resources.GameResource _resource )
        {
            // All three conditions must hold: the store trait is present, the free trait is
            // absent, and the resource is not the duplicator. For example, a "tokens-store"
            // resource that also has "free-tokens" is not paid.
            return _resource.HasTrait( "tokens-store" ) && !_resource.HasTrait( "free-tokens" ) && _resource.Name != "TokensDuplicator";
        }

        public static bool IsFreeTokens( Brimenex.Resources.GameResource _resource )
        {
            // True on either the trait or the exact, case-sensitive name "tokens" taken from
            // param_Tokens.
            return _resource.HasTrait( "free-tokens" ) || _resource.Name == param_Tokens;
        }

        public static bool IsPaidEnergy( Brimenex.Resources.GameResource _resource )
        {
            // Paid energy is decided by exact, case-sensitive names only, not traits. A new
            // paid-energy resource needs its name added here, or it falls through to the later
            // categories in both chains.
            return (_resource.Name == "EnergyExtension" ||
                   _resource.Name == "EnergyRefill" ||
                   _resource.Name == "FreePass");
        }

        public static bool IsFreeEnergy( Brimenex.Resources.GameResource _resource )
        {
            // Uses the same name-only test as IsPaidEnergy. The two name sets do not overlap, and
            // paid energy is tested first in both category chains.
            return (_resource.Name == "VideoEnergyReward" ||
                   _resource.Name == "EnergyReward");
        }
    }
}
