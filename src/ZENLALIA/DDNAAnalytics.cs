/*
 * Turns game, UI, notification, ad, tutorial, migration and purchase activity into named DeltaDNA
 * events sent through the ValleRia analytics logger. Each public method builds a string-keyed
 * parameter dictionary and usually merges it with GetStandardRetentionParams, which puts the same
 * user and session counters in front of most events. It then hands the result to LogEvent. Many
 * thin public methods funnel into a few shared builders: FlowEvent, UIInteraction,
 * NotificationEvent, PetbotEvent and TransactionComplete. Most public methods catch every
 * exception and write it to the ValleRia error log, so a failed event is dropped rather than
 * thrown back into the game.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZENLALIA.Content;
using Brimenex.Content;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Extensions.DeltaDNA;
using Brimenex.Resources;
using ValleRia.Analytics.Content;
using ValleRia.AppStores;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Logging;
using ValleRia.Notifications;
using ValleRia.RateApp;

namespace ZENLALIA
{
	public static class DDNAAnalytics
	{
		/// <summary>
		/// Runs once, before the first access to any static member of this class. DeltaDNAHelper is
		/// therefore set up with the Brimenex-based product creator before any event, reward node
		/// or resource list is built.
		/// </summary>
		static DDNAAnalytics()
		{
			DeltaDNAHelper.Initialize(new BrimenexBasedDDNAProductCreator());
		}

		public static void AppStarted()
		{
			// The lifecycle methods take the one-argument FlowEvent path. The event carries the
			// current UI location and empty custom param id and value.
			FlowEvent("AppStarted");
		}
		
		public static void AppReady()
		{
			FlowEvent("AppReady");
		}
		
		public static void FirstLaunch()
		{
			FlowEvent("FirstLaunch");
		}
		
		public static void FreshPlayer()
		{
			FlowEvent("FreshPlayer");
		}
		
		/// <summary>
		/// Launch and focus by notification differ only in the action string. Both report the
		/// received event held inside the opened-app event, so the context comes from the original
		/// notification.
		/// </summary>
		public static void AppLaunchedByNotification(NotificationOpenedAppEvent _event)
		{
			NotificationEvent("AppLaunchedByNotification", _event.ReceivedEvent);
		}
		
		public static void AppOpenedByNotification(NotificationOpenedAppEvent _event)
		{
			NotificationEvent("AppGainedFocusByNotification", _event.ReceivedEvent);
		}
		
		public static void NotificationReceived(NotificationReceivedEvent _event)
		{
			NotificationEvent("NotificationReceived", _event);
		}
		
		/// <summary>
		/// Shared builder for notificationEvent. _eventID becomes notification_action_type and the
		/// source is always the fixed string "LOCAL". The notification context and the current UI
		/// location and scene are added before the standard retention fields are merged in.
		/// </summary>
		private static void NotificationEvent(string _eventID, NotificationReceivedEvent _event)
		{
			string uiLocation = AnalyticsHelper.CurrentLocationName;

			try
			{
				Dictionary<string, object> parametersMap = new Dictionary<string, object>
				{
					{"notification_action_type", _eventID},
					{"notification_source", "LOCAL"},
					{"notification_context", _event.Context},
					{"UILocation", AnalyticsHelper.CurrentLocationName},
					{"ui_scene", AnalyticsHelper.CurrentSceneName}
				};
				
				LogEvent("notificationEvent", GetStandardRetentionParams(parametersMap));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA NotificationEvent(" + _eventID + "): " + ex);
			}
		}
		
		/// <summary>
		/// A null referrer becomes "press". In UIInteraction the referrer fills UIAction and the
		/// language fills UIType. For example, ("fr") logs UIName WordGamesLangChanged, UIAction
		/// press and UIType fr.
		/// </summary>
		public static void WordGamesLangChanged(string _lang, string _referrer = null)
		{
			string referrer = _referrer ?? "press";
			UIInteraction("WordGamesLangChanged", referrer, _lang);
		}

		public static void DailyBoostInitiated()
		{
			FlowEvent("DailyBoostInitiated");
		}
		
		/// <summary>
		/// A four-argument call with a null second argument binds to the location overload, whose
		/// null check falls back to the current UI location. The variant name is sent as
		/// custom_param_value under custom_param_id "variant".
		/// </summary>
		public static void TryDailyBoostPromptShown(DBTryPanel.Variant _variant)
		{
			FlowEvent("FlowEvent_TryDailyBoostPromptShown", null, "variant", _variant.ToString());
		}
		
		public static void DailyBoostNowAvailThroughFBNoticeShown()
		{
			FlowEvent("DailyBoostNowAvailThroughFBNoticeShown");
		}
		
		public static void FBConnectUpsellShown()
		{
			FlowEvent("FBConnectUpsellShown");
		}
		
		public static void UpsellPanelResponseConvert(string _panelID)
		{
			FlowEvent("UpsellPanelResponse_Convert", null, "panel", _panelID);
		}
		
		public static void UpsellPanelResponseAbort(string _panelID)
		{
			FlowEvent("UpsellPanelResponse_Abort", null, "panel", _panelID);
		}

		public static void SingleResultsAnimsHalfComplete(IPlaySessionInfoProvider _sessionInfo)
		{
			// The current game is passed in the UILocation slot instead of a screen name. The
			// game's index in the play session goes into custom_param_value as a string, so index
			// 2 is sent as "2".
			FlowEvent("SingleResultsAnimsHalfComplete", _sessionInfo.CurrentGame, "play_session_index", _sessionInfo.CurrentGameIndex.ToString());
		}
		
		public static void ButtonsAppearedInSingleResults(IPlaySessionInfoProvider _sessionInfo)
		{
			FlowEvent("ButtonsAppearedInSingleResults", _sessionInfo.CurrentGame, "play_session_index", _sessionInfo.CurrentGameIndex.ToString());
		}
		
		public static void ButtonsAppearedInCompositeResults()
		{
			FlowEvent("ButtonsAppearedInCompositeResults");
		}
		
		/// <summary>
		/// Sends one key/value pair as the whole parameter set, without GetStandardRetentionParams.
		/// None of the shared user and session counters are attached to importantUserEvent.
		/// </summary>
		public static void ImportantUserEvent(string _id, object _value)
		{
			try
			{
				LogEvent("importantUserEvent", new Dictionary<string, object>
				{
					{_id, _value}
				});
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA ImportantUserEvent(" + _id + ", " + _value + "): " + ex);
			}
		}
		
		public static void EventPromoActionComplete(string _promoEventID)
		{
			try
			{
				LogEvent("eventPromoActionComplete", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"promo_event_id", _promoEventID},
					{"UILocation", AnalyticsHelper.CurrentLocationName},
					{"ui_scene", AnalyticsHelper.CurrentSceneName}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA EventPromoActionComplete(" + _promoEventID + "): " + ex);
			}
		}
		
		/// <summary>
		/// Entry point for one to three arguments. It always forwards the current UI location, so
		/// the caller cannot set UILocation through it. A three-argument call binds here, because
		/// C# prefers the overload that needs no default value over the location overload.
		/// </summary>
		public static void FlowEvent(string _eventID, string _customParamID = "", string _customParamValue = "")
		{
			FlowEvent(_eventID, AnalyticsHelper.CurrentLocationName, _customParamID, _customParamValue);
		}
		
		/// <summary>
		/// A null location falls back to the current UI location. Null custom id or value become
		/// empty strings, so both keys are always present. The migration methods pass their own id
		/// here, which is then sent as UILocation.
		/// </summary>
		public static void FlowEvent(string _eventID, string _uiLocation, string _customParamID = "", string _customParamValue = "")
		{
			string uiLocation = _uiLocation ?? AnalyticsHelper.CurrentLocationName;
			if (_customParamID == null)
				_customParamID = string.Empty;
			if (_customParamValue == null)
				_customParamValue = string.Empty;

			try
			{
				Dictionary<string, object> parametersMap = new Dictionary<string, object>()
				{
					{"flow_event_id", _eventID},
					{"UILocation", uiLocation},
				};
				
				// Set after construction through the indexer. Both custom keys are sent on every
				// flowEvent and are empty when unused.
				parametersMap["custom_param_id"] = _customParamID;
				parametersMap["custom_param_value"] = _customParamValue;
				
				// The merge with the standard fields uses Dictionary.Add. Any key here that is
				// also in the standard set would throw, and the catch below would log it, so the
				// event would not be sent.
				LogEvent("flowEvent", GetStandardRetentionParams(parametersMap));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA FlowEvent(" + _eventID + "): " + ex);
			}
		}
		
		
		public static void SprocketSpeech(string _speechID)
		{
			try
			{
				LogEvent("sprocketSpeech", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"speech_id", _speechID},
					{"UILocation", AnalyticsHelper.CurrentLocationName},
					{"ui_scene", AnalyticsHelper.CurrentSceneName}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA SprocketSpeech(" + _speechID + "): " + ex);
			}
		}
		
		#region Gameplay Events
		
		/// <summary>
		/// MinigamePrepared and PlayAgain build their parameters with no stats provider, so
		/// minigame_starting_skill_index is left out. Only MinigameStarted supplies the provider
		/// and gets that field.
		/// </summary>
		public static void MinigamePrepared(IPlaySessionInfoProvider _session)
		{
			try
			{
				LogEvent("minigamePrepared", GetStandardRetentionParams(GetMinigameParams(_session, false)));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA MinigamePrepared(): " + ex);
			}
		}
		
		public static void MinigameStarted(IPlaySessionInfoProvider _session, IProgressStatsProvider _statsProvider)
		{
			try
			{
				// The order of wrapping matters. The minigame params are built first, then the
				// petbot inventory entries are added to that same dictionary, then everything is
				// merged into a new dictionary with the standard fields. An inventory key equal to
				// a minigame key makes Add throw, and the event is dropped.
				LogEvent("minigameStarted", GetStandardRetentionParams(AddPetbotInventoryParams(GetMinigameParams(_session, true, _statsProvider))));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA MinigameStarted(): " + ex);
			}
		}
		
		public static void MinigameAnswerGiven(PlaySessionMode _sessionMode, IDifficultyConfig _difficultyConfig, IImmutableGameStats _wipStats, int _tempDuration)
		{
			try
			{
				// Answers are logged only during early play: once the player has 3 or more games
				// played overall, nothing is sent. Example: with 2 games played, TotalAnswers 3 is
				// logged, while TotalAnswers 4 in the same game is skipped.
				if (ZENLALIAMetrics.Instance.GetGamesPlayed() >= 3)
					return;
				if (_wipStats.TotalAnswers > 3)
					return;
				
				LogEvent("minigameAnswer", GetStandardRetentionParams(GetMinigameAnswerParams(_sessionMode, _difficultyConfig, _wipStats, _tempDuration)));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA MinigameAnswerGiven(): " + ex);
			}
		}
		
		public static void InGameAction(string _actionID, PlaySessionMode _sessionMode, IDifficultyConfig _difficultyConfig, IImmutableGameStats _wipStats, int _tempDuration)
		{
			try
			{
				// Unlike MinigameAnswerGiven, in-game actions are sent with no limit on games
				// played or answers given.
				LogEvent("inGameAction", GetStandardRetentionParams(GetMinigameInProgressParams(_actionID, _sessionMode, _difficultyConfig, _wipStats, _tempDuration)));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA InGameAction(): " + ex);
			}
		}

		public static void MinigameCompleted(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider, IPlaySessionInfoProvider _session)
		{
			try
			{
				// Uses the same parameter set as MinigameResultsInFinishedComposite; only the
				// event name differs.
				LogEvent("minigameComplete", GetStandardRetentionParams(AddPetbotInventoryParams(GetMinigameResultParams(_gameResult, _statsProvider, _session))));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA MinigameCompleted(): " + ex);
			}
		}
		
		public static void MinigameResultsInFinishedComposite(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider, IPlaySessionInfoProvider _session)
		{
			try
			{
				LogEvent("minigameResultsInFinishedComposite", GetStandardRetentionParams(AddPetbotInventoryParams(GetMinigameResultParams(_gameResult, _statsProvider, _session))));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA MinigameResultsInFinishedComposite(): " + ex);
			}
		}
		
		public static void PlayAgain(IPlaySessionInfoProvider _session)
		{
			try
			{
				LogEvent("playAgain", GetStandardRetentionParams(GetMinigameParams(_session, false)));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA PlayAgain(): " + ex);
			}
		}
		
		/// <summary>
		/// starting_level is the raw level number before the change. levelUpName is the id that
		/// LevelInfoUtils gives for the level after it.
		/// </summary>
		public static void LevelUp(int _before, int _after)
		{
			try
			{
				LogEvent("levelUpReached", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"starting_level", _before},
					{"levelUpName", LevelInfoUtils.GetLevelID(_after)}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA LevelUp(): " + ex);
			}
		}
		
		public static void LevelUpRewards(int _newLevel)
		{
			try
			{
				// This one level id serves as levelUpName, as productID and as the key for
				// GenericProductType. GetLevelRewards also uses it to name the reward node.
				string prettyLevelID = LevelInfoUtils.GetLevelID(_newLevel);
					
				// starting_level is taken as one below the new level, so _newLevel 5 sends
				// starting_level 4.
				LogEvent("levelUp", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"starting_level", _newLevel - 1},
					{"levelUpName", prettyLevelID},
					{"reward", GetLevelRewards(_newLevel)},
					{"productID", prettyLevelID },
					{"generic_product_type", DDNAConsts.GenericProductType(prettyLevelID)}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA LevelUpRewards(): " + ex);
			}
		}
		
		public static void NotEnoughEnergy(int _cost, string _context)
		{
			try
			{
				LogEvent("notEnoughEnergy", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"context", _context},
					{"energy_cost", _cost}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA LevelUp(): " + ex);
			}
		}
		
		/// <summary>
		/// times_played_minigame is read from AnalyticsHelper when the event is sent, so it is the
		/// count at the moment the rank changes.
		/// </summary>
		public static void MinigameSkillRankChanged(string _minigame, SkillRank _before, SkillRank _after)
		{
			try
			{
				LogEvent("skillRankChanged", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"starting_skill_rank", _before.ToString()},
					{"ending_skill_rank", _after.ToString()},
					{"minigame", _minigame},
					{"times_played_minigame", AnalyticsHelper.GetTotalTimesPlayedMinigame(_minigame)}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA MinigameSkillRankChanged(): " + ex);
			}
		}
		
		public static void DailyRewardCollected(int _day, int _tokensEarned)
		{
			try
			{
				// For _day 3 this gives achievementID "Day3", with achievementName and productID
				// "DailyReward3". The generic product type is looked up with the fixed key
				// "DailyReward", so every day maps to the same type.
				string achievName = "DailyReward" + _day;
				
				// The tokens earned are wrapped as a ResourceSnip with id "tokens" and turned into
				// a reward node named after the achievement.
				LogEvent("dailyRewards", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"achievementID", "Day" + _day},
					{"achievementName", achievName},
					{"productID", achievName},
					{"reward", DeltaDNAHelper.GetRewardNode(new ResourceSnip("tokens", _tokensEarned), achievName)},
					{"generic_product_type", DDNAConsts.GenericProductType("DailyReward")}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA DailyRewardCollected(): " + ex);
			}
		}
		
		#endregion
		
		#region Transaction Events
		
		public static void ItemUnlockedWithVirtualMoney(string _itemID)
		{
			try
			{
				// Looks up the resource by id and wraps it. Items with the buyable trait are
				// reported with their virtual cost as spent; all other items are reported as
				// collected with nothing spent. Both paths use the Unlock type, so unlock_order is
				// attached.
				FriendlyGameResource resource = new FriendlyGameResource(Luminus.Instance.GetResource(_itemID));
				if (resource == null)
					return;
				
				if (resource.HasTrait(ContextConsts.kTraitBuyable))
				{
					ItemBoughtWithVirtualMoney(resource);
				}
				else
				{
					ItemCollected(resource);
				}
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA ItemUnlockedWithVirtualMoney(): " + ex);
			}
		}
		
		public static void TransactionFailure(string _itemID, string _status, string _reason)
		{
			try
			{
				// The scene comes from the pretty name of the current level in Scenes, not from
				// AnalyticsHelper.CurrentSceneName as in the other events.
				string uiScene = LevelName.GetPrettyName(Scenes.Scenes.Instance.CurrentLevelName);
				LogEvent("transactionFailed", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"itemName", _itemID},
					{"failure_reason", _reason},
					{"response_status", _status},
					{"UILocation", AnalyticsHelper.CurrentLocationName},
					{"ui_scene", uiScene}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA TransactionFailure(): " + ex);
			}
		}
		
		public static void RateAppEvent(string _actionID, ICommonValueProvider _provider)
		{
			try
			{
				// The raw action id is mapped through DDNAConsts before sending. The
				// rated-versions field is the number of entries in the provider's list, not the
				// list itself.
				LogEvent("rateAppAction", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"rate_action_id", DDNAConsts.GetRateAppAction(_actionID)},
					{"rate_total_prompts", _provider.GetTotalPrompts()},
					{"rate_significance_points", _provider.GetTotalSignificanceOfCustomEvents()},
					{"rate_total_versions_rated", _provider.GetRatedVersions().Count},
					{"ui_scene", AnalyticsHelper.CurrentSceneName},
					{"UILocation", AnalyticsHelper.CurrentLocationName}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA TransactionFailure(): " + ex);
			}
		}
		
		public static void ItemBoughtWithVirtualMoney(FriendlyGameResource _resource)
		{
			try
			{
				// Transaction name and productID are both the resource name. The spent and earned
				// lists come from the resource's virtual cost and virtual worth.
				TransactionComplete(
					_resource.Name,
					_resource.Name,
					DeltaDNAHelper.GetStatefulResources(_resource.VirtualCost),
					DeltaDNAHelper.GetStatefulResources(_resource.VirtualWorth),
					DDNAAnalytics.TransactionType.Unlock
				);
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA ItemBoughtWithVirtualMoney(): " + ex);
			}
		}
		
		public static void ItemCollected(FriendlyGameResource _resource)
		{
			try
			{
				// Nothing is spent here: the shared empty list from DeltaDNAHelper stands in as
				// the cost.
				TransactionComplete(
					_resource.Name,
					_resource.Name,
					DeltaDNAHelper.EmptyStatefulResources,
					DeltaDNAHelper.GetStatefulResources(_resource.VirtualWorth),
					DDNAAnalytics.TransactionType.Unlock
				);
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA ItemCollected(): " + ex);
			}
		}
		
		public static void ItemPurchasedWithRealMoney(string _itemID, string _offerID, Product _product)
		{
			try
			{
				FriendlyGameResource resource = new FriendlyGameResource(Luminus.Instance.GetResource(_itemID));
				if (resource == null)
					return;
				
				// For real-money purchases the offer id names the transaction and the item id is
				// the productID. The cost comes from the store product, the worth from the
				// resource, and the product's receipt is passed through.
				TransactionComplete(
					_offerID,
					_itemID,
					DeltaDNAHelper.GetIAPCostResources(_product),
					DeltaDNAHelper.GetIAPWorthResources(resource),
					DDNAAnalytics.TransactionType.Purchase,
					_product.Receipt
				);
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA ItemPurchasedWithRealMoney(): " + ex);
			}
			
			// This call is outside the try, so it runs even when sending the transaction fails,
			// and any exception it raises is not caught here. The item id is first passed through
			// ShopUtils.GetOriginalItemID.
			CheckSendImportantResourceEvent(ShopUtils.GetOriginalItemID(_itemID));
		}

		public static void IAPRestored(string _itemID, Product _product)
		{
			try
			{
				// Restores are reported as a flow event with the item id as the custom value, not
				// as a transaction, so no purchase_order is sent.
				FlowEvent("ItemRestored", null, "item", _itemID);
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA IAPRestored(): " + ex);
			}
		}
		
		public static void AttemptingUndeliveredIAPPurchased(string _itemID, Product _product)
		{
			FlowEvent("AttemptingUndeliveredIAPPurchase", null, "item", _itemID);
		}
		
		#endregion

		#region UI Events
		
		public static void TooltipShown(string _tooltipID)
		{
			// Tooltips are logged as uiInteraction with UIAction "press" and UIType "tooltip".
			UIButtonPressed(
				_tooltipID,
				"tooltip",
				AnalyticsHelper.CurrentLocationName
			);
		}
		
		public static void UIButtonPressed(string _name, string _type = null, string _location = null, string _customParamID = "", string _customParamVal = "")
		{
			// Button presses always use the action "press". Inside UIInteraction a null type
			// becomes "None" and a null location becomes the current UI location.
			UIInteraction(_name, "press", _type, _location, _customParamID, _customParamVal);
		}

		public static void GenericPanelButtonPressed(GenericPanel.Notification _notification)
		{
			// The panel's context string becomes UIName and the panel answer's name becomes
			// UIAction. UIType falls back to "None".
			UIInteraction(_notification.context, _notification.panelAnswer.ToString());
		}

		public static void TutorialActionAcomplete(string _name, string _type = null, string _location = null)
		{
			// Tutorial actions reuse uiInteraction with UIAction "tutorial".
			UIInteraction(_name, "tutorial", _type, _location);
		}

		/// <summary>
		/// Central builder for uiInteraction. A null type becomes "None", a null action "press",
		/// and null custom id or value become empty strings. A null location is resolved to the
		/// current one inside the try. As a result the seven keys are always present.
		/// </summary>
		public static void UIInteraction(string _name, string _action, string _type = null, string _location = null, string _customParamID = "", string _customParamValue = "")
		{
			if (_type == null)
				_type = "None";
			if (_action == null)
				_action = "press";
			if (_customParamID == null)
				_customParamID = string.Empty;
			if (_customParamValue == null)
				_customParamValue = string.Empty;
			
			try
			{
				if (_location == null)
					_location = AnalyticsHelper.CurrentLocationName;
				
				LogEvent("uiInteraction", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"UIName", _name},
					{"UIAction", _action},
					{"UIType", _type},
					{"UILocation", _location},
					{"ui_scene", AnalyticsHelper.CurrentSceneName},
					{"custom_param_id", _customParamID},
					{"custom_param_value", _customParamValue}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA UIInteraction(): " + ex);
			}
		}

		public static void TutorialSectionComplete(string _section)
		{
			try
			{
				LogEvent("tutorialSectionComplete", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"tutorial_section", _section}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA TutorialSectionComplete(): " + ex);
			}
		}
		
		public static void TutorialStepComplete(string _section, string _step)
		{
			try
			{
				LogEvent("tutorialStepComplete", GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"tutorial_section", _section},
					{"tutorial_step", _step}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA TutorialSectionComplete(): " + ex);
			}
		}
		
		#endregion
		
		#region Maintenance Events
		
		public static void MigrationStepStarted(string _migrationID, string _stepID)
		{
			// The migration id goes in the location slot, so it is sent as UILocation. The step id
			// is sent as custom_param_value under "migration_step".
			FlowEvent("MigrationStepStarted", _migrationID, "migration_step", _stepID);
		}
		
		public static void MigrationError(string _migrationID, string _error)
		{
			// Sent under the flow event id MigrationStepStarted, with custom_param_id "error_id"
			// carrying the error text.
			FlowEvent("MigrationStepStarted", _migrationID, "error_id", _error);
		}
		
		public static void MigrationCompleted(string _migrationID)
		{
			// Empty custom id and value are passed, so only the event id and the migration id
			// (sent as UILocation) carry data.
			FlowEvent("MigrationCompleted", _migrationID, string.Empty, string.Empty);
		}
		
		#endregion
		
		#region Ad events
		
		public static void AdEvent(string _eventType, AdDetails _info)
		{
			try
			{
				// A missing or empty placement id is sent as "-", so ad_placement is never empty.
				string placement = string.IsNullOrEmpty(_info.PlacementID) ? "-" : _info.PlacementID;
				
				Dictionary<string, object> parametersMap = new Dictionary<string, object>
				{
					{"ad_event_type", _eventType},
					{"ad_network", _info.NetworkID ?? string.Empty},
					{"ad_placement", placement ?? string.Empty},
					{"UILocation", AnalyticsHelper.CurrentLocationName},
					{"ui_scene", AnalyticsHelper.CurrentSceneName}
				};
				
				// The reward fields are sent only when RewardID is set. Ads without a reward carry
				// just the type, network, placement, location and scene.
				if (_info.RewardID != null)
				{
					parametersMap["ad_reward"] = _info.RewardID;
					parametersMap["total_ads_for_reward"] = _info.TotalAdsForReward;
                    parametersMap["current_ad_index_for_reward"] = _info.CurrentAdIndex;
                }
				
				LogEvent("adEvent", GetStandardRetentionParams(parametersMap));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA AdEvent(): " + ex);
			}
		}
		
		#endregion
		
		#region Petbot events

		public static void PetbotEquipped(string _perkID, int _rank)
		{
			PetbotEvent("petbotEquipped", _perkID, _rank);
		}

		public static void PetbotUnequipped(string _perkID, int _rank)
		{
			PetbotEvent("petbotUnequipped", _perkID, _rank);
		}
		
		/// <summary>
		/// Shared by equip and unequip. The event id is both the DeltaDNA event name and the name
		/// written in the error log.
		/// </summary>
		private static void PetbotEvent(string _eventID, string _perkID, int _rank)
		{
			try
			{
				LogEvent(_eventID, GetStandardRetentionParams(new Dictionary<string, object>
				{
					{"petbot_id", _perkID},
					{"petbot_rank", _rank}
				}));
			}
			catch (Exception ex)
			{
				ValleRia.Logging.Logger.Error("Error in DeltaDNA " + _eventID + "(): " + ex);
			}
		}
		
		#endregion

		/// <summary>
		/// Each transaction gets a fresh GUID as transactionID and transactionType "PURCHASE".
		/// _type only chooses whether the order counter is sent as unlock_order or purchase_order,
		/// and that counter is read from ZENLALIAMetrics when the event is built. There is no catch
		/// in this method, so every caller wraps it in one.
		/// </summary>
		private static void TransactionComplete(string _transactionName, string _productID, 
			IList<IStatefulResource> _spent, IList<IStatefulResource> _earned, 
			DDNAAnalytics.TransactionType _type, 
			string _receipt = "")
		{
			// The spent and received lists are converted by DeltaDNAHelper. The last entry's key
			// and value both depend on _type through the two helpers below.
			LogEvent("transaction", GetStandardRetentionParams(new Dictionary<string, object>
			{
				{"productID", _productID},
				{"transactionName", _transactionName},
				{"transactionID", Guid.NewGuid().ToString()},
				{"transactionReceipt", _receipt},
				{"generic_product_type", DDNAConsts.GenericProductType(_productID)},
				{"productsSpent", DeltaDNAHelper.ConvertResources(_spent)},
				{"productsReceived", DeltaDNAHelper.ConvertResources(_earned)},
				{"transactionType", "PURCHASE"},
				{"UILocation", AnalyticsHelper.CurrentLocationName},
				{"ui_scene", AnalyticsHelper.CurrentSceneName},
				{GetTransactionOrderParamID(_type), GetTransactionOrder(_type)}
			}));
		}
		
		/// <summary>
		/// The four exact, case-sensitive ids are checked in order, and the first match sends one
		/// importantUserEvent with value 1. Only an id that matches none of them is looked up as a
		/// resource and tested for paid tokens.
		/// </summary>
		private static void CheckSendImportantResourceEvent(string _resourceID)
		{
			if (_resourceID == "FreePass")
			{
				ImportantUserEvent("eternal_hearts_purchased", 1);
			}
			else if (_resourceID == "EnergyExtension")
			{
				ImportantUserEvent("energy_extensions_purchased", 1);
			}
			else if (_resourceID == "EnergyRefill")
			{
				ImportantUserEvent("energy_refills_purchased", 1);
			}
			else if (_resourceID == "MonthlyPass")
			{
				ImportantUserEvent("monthly_premiums_purchased", 1);
			}
			else if (DDNAConsts.IsPaidTokens(Luminus.Instance.GetResource(_resourceID)))
			{
				ImportantUserEvent("token_bundles_purchased", 1);
			}
		}

		/// <summary>
		/// Uses the active-or-upcoming game and index, so it can describe a game that has not
		/// started yet. The starting skill index is added only when a stats provider is given.
		/// </summary>
		private static Dictionary<string, object> GetMinigameParams(IPlaySessionInfoProvider _session, bool _minigameHasStarted, IProgressStatsProvider _statsProvider = null)
		{
			PlaySessionMode sessionMode = _session.SessionMode;
			int sessionIndex = AnalyticsHelper.GetSessionIndex(sessionMode);
			IDifficultyConfig difficultyConfig = _session.DifficultyConfig;

			string minigameID = _session.CurrentlyActiveOrUpcomingGame;
			int orderInSession = _session.CurrentlyActiveOrUpcomingIndex;
				
			Dictionary<string, object> parametersMap = new Dictionary<string, object>()
			{
				{"minigame", minigameID},
				{"session_mode", _session.SessionMode.ToString()},
				{"starting_skill_rank", _session.DifficultyConfig.DifficultySkillRank.ToString()},
				{"game_difficulty_mode_time", AnalyticsHelper.GetDifficultyTimeMode(difficultyConfig)},
				{"game_difficulty_mode_insanity", AnalyticsHelper.GetDifficultyInsanityMode(difficultyConfig)},
				{"minigame_order_in_session", orderInSession},
				{"play_session_index", sessionIndex},
				{"energy_resource", AnalyticsHelper.GetMinigameStartResourceUsed(minigameID)},
				{"times_played_minigame", AnalyticsHelper.GetTotalTimesPlayedMinigame(minigameID)},
				{"total_petbots_equipped", AnalyticsHelper.TotalPetbotsEquipped}
			};
			
			if (_statsProvider != null)
			{
				parametersMap.Add("minigame_starting_skill_index", _statsProvider.GetMinigameSkillIndex(minigameID));
			}
			
			return parametersMap;
		}

		private static Dictionary<string, object> GetMinigameResultParams(GameResultInfo _gameResult, IProgressStatsProvider _statsProvider, IPlaySessionInfoProvider _session)
		{
			// Tokens and XP earned are read from the result's diff state by resource id.
			int tokensEarned = _gameResult.diffState.GetResourceCount("tokens");
			int xpEarned = _gameResult.diffState.GetResourceCount("xp");
			int skillIndexNow = _statsProvider.GetMinigameSkillIndex(_gameResult.gameId);
			int timesPlayed = ZENLALIAMetrics.Instance.GetGamesPlayed(_gameResult.gameId);
			
			// LevelDevelopment's First and Second are sent as starting and ending level. Fractions
			// are scaled and truncated to ints: starProgress 0.75 gives stars 7, Accuracy 0.876
			// gives accuracy 87, and reactionFactor 1.234 gives 123.
			Dictionary<string, object> parametersMap = new Dictionary<string, object>
			{
				{"minigame", _gameResult.gameId},
				{"session_mode", _gameResult.mode.ToString()},
				{"starting_skill_rank", _gameResult.SkillRankBefore.ToString()},
				{"ending_skill_rank", _gameResult.SkillRankAfter.ToString()},
				{"starting_level", _gameResult.LevelDevelopment.First},
				{"ending_level", _gameResult.LevelDevelopment.Second},
				{"game_difficulty_mode_time", AnalyticsHelper.GetDifficultyTimeMode(_gameResult.difficultyConfig)},
				{"game_difficulty_mode_insanity", AnalyticsHelper.GetDifficultyInsanityMode(_gameResult.difficultyConfig)},
				{"score", _gameResult.score},
				{"stars", (int)(_gameResult.starProgress * 10f)},
				{"stars_complete", _gameResult.starsComplete},
				{"accuracy", (int)(_gameResult.Accuracy * 100)},
				{"correct_answers", _gameResult.correctAnswers},
				{"wrong_answers", _gameResult.wrongAnswers},
				{"flawless", _gameResult.flawless},
				{"insane_rounds_reached", _gameResult.insaneRoundLevel},
				{"duration_sec", _gameResult.duration},
				{"minigame_order_in_session", _session.CurrentGameIndex},
				{"reaction_factor", (int)(_gameResult.reactionFactor * 100)},
				{"minigame_ending_skill_index", skillIndexNow},
				{"times_played_minigame", timesPlayed},
				{"total_petbots_equipped", AnalyticsHelper.TotalPetbotsEquipped},
				{"xp_earned", xpEarned},
				{"tokens_earned", tokensEarned}
			};
			
			return parametersMap;
		}
		
		private static Dictionary<string, object> GetMinigameAnswerParams(PlaySessionMode _sessionMode, IDifficultyConfig _difficultyConfig, IImmutableGameStats _wipStats, int _tempDuration)
		{
			// The games-played count for this game id is read from ZENLALIAMetrics when the event
			// is sent.
			int timesPlayed = ZENLALIAMetrics.Instance.GetGamesPlayed(_wipStats.GameID);
			
			// LastAnswer is sent as its lowercase string. There is no fallback here as there is in
			// the in-progress builder, so if formatting throws, the caller's catch drops the whole
			// minigameAnswer event.
			Dictionary<string, object> parametersMap = new Dictionary<string, object>
			{
				{"minigame", _wipStats.GameID},
				{"session_mode", _sessionMode.ToString()},
				{"game_difficulty_mode_time", AnalyticsHelper.GetDifficultyTimeMode(_difficultyConfig)},
				{"temp_last_answer", _wipStats.LastAnswer.ToString().ToLowerInvariant()},
				{"temp_correct_answers", _wipStats.CorrectAnswers},
				{"temp_wrong_answers", _wipStats.WrongAnswers},
				{"temp_duration_sec", _tempDuration},
				{"temp_reaction_factor", (int)(_wipStats.LastReactionFactor * 100)},
				{"times_played_minigame", timesPlayed}
			};
			
			return parametersMap;
		}
		
		private static Dictionary<string, object> GetMinigameInProgressParams(string _actionID, PlaySessionMode _sessionMode, IDifficultyConfig _difficultyConfig, IImmutableGameStats _wipStats, int _tempDuration)
		{
			int timesPlayed = ZENLALIAMetrics.Instance.GetGamesPlayed(_wipStats.GameID);
			// "none" remains the sent value if reading or formatting the last answer throws. The
			// exception is swallowed, so the in-game action is still sent.
			string answer = "none";
			try
			{
				answer = _wipStats.LastAnswer.ToString().ToLowerInvariant();
			}
			catch (Exception)
			{
			}
			
			Dictionary<string, object> parametersMap = new Dictionary<string, object>
			{
				{"in_game_action", _actionID},
				{"minigame", _wipStats.GameID},
				{"session_mode", _sessionMode.ToString()},
				{"game_difficulty_mode_time", AnalyticsHelper.GetDifficultyTimeMode(_difficultyConfig)},
				{"temp_last_answer", answer},
				{"temp_score", _wipStats.Score},
				{"temp_stars", (int)(_wipStats.StarProgress * 10f)},
				{"temp_correct_answers", _wipStats.CorrectAnswers},
				{"temp_wrong_answers", _wipStats.WrongAnswers},
				{"temp_duration_sec", _tempDuration},
				{"temp_reaction_factor", (int)(_wipStats.LastReactionFactor * 100)},
				{"times_played_minigame", timesPlayed}
			};
			
			return parametersMap;
		}

		/// <summary>
		/// Builds a new dictionary of shared user, session and progress fields, then copies the
		/// caller's pairs after them. With a null argument only the shared fields are returned.
		/// Pairs are added rather than assigned, so a caller key equal to a shared key throws
		/// ArgumentException. The caller's dictionary is not changed.
		/// </summary>
		private static Dictionary<string, object> GetStandardRetentionParams(Dictionary<string, object> _other = null)
		{
			Dictionary<string, object> parametersMap = new Dictionary<string, object>()
			{
				{"clientVersion", SW.AppHelper.Version},
				{"session", SW.AppHelper.SessionID},
				{"times_played_any_minigame", AnalyticsHelper.TotalGamesPlayed},
				{"day_span", AnalyticsHelper.DaysSinceLaunch},
				{"time_elapsed_active_ms", AnalyticsHelper.AppDurationInSession},
				{"time_active_cumulative_sec", AnalyticsHelper.AppDurationCumulative},
				{"total_play_time_sec", ZENLALIAMetrics.Instance.GetTotalDuration()},
				{"times_played_quickgame", AnalyticsHelper.TotalQuickGames},
				{"times_played_dailyboost", AnalyticsHelper.TotalDailyBoosts},
				{"times_played_customworkout", AnalyticsHelper.TotalCustomWorkouts},
				{"tokens", AnalyticsHelper.CurrentTokens},
				{"userXP", AnalyticsHelper.CurrentXP},
				{"userLevel", AnalyticsHelper.CurrentLevel},
				{"user_energy", AnalyticsHelper.CurrentEnergy},
				{"max_energy", AnalyticsHelper.MaxEnergy},
				{"petbot_crystals", AnalyticsHelper.CurrentPetbotCrystals},
				{"fb_status", AnalyticsHelper.IsFacebookConnected},
				{"lum_status", AnalyticsHelper.IsLumOnline}
			};
			
			if (_other != null)
			{
				foreach (var kvp in _other)
				{
					parametersMap.Add(kvp.Key, kvp.Value);
				}
			}
			
			return parametersMap;
		}

		/// <summary>
		/// Adds the current petbot inventory pairs into the given dictionary in place and returns
		/// that same instance. A key already present makes Add throw.
		/// </summary>
		private static Dictionary<string, object> AddPetbotInventoryParams(Dictionary<string, object> _existing)
		{
			foreach (var kvp in AnalyticsHelper.CurrentPetbotInventory)
			{
				_existing.Add(kvp.Key, kvp.Value);
			}
			
			return _existing;
		}
		
		/// <summary>
		/// Unlock reads the total items unlocked; any other type reads the total IAPs bought.
		/// </summary>
		private static int GetTransactionOrder(DDNAAnalytics.TransactionType _type)
		{
			if (_type == DDNAAnalytics.TransactionType.Unlock)
				return ZENLALIAMetrics.Instance.GetTotalItemsUnlocked();
			
			return ZENLALIAMetrics.Instance.GetTotalIAPsBought();
		}
		
		/// <summary>
		/// Returns the key that matches the counter GetTransactionOrder picks for the same type.
		/// </summary>
		private static string GetTransactionOrderParamID(DDNAAnalytics.TransactionType _type)
		{
			if (_type == DDNAAnalytics.TransactionType.Unlock)
				return "unlock_order";

			return "purchase_order";
		}
		
		/// <summary>
		/// Gets the level info service, takes the rewards at that level and wraps them in a reward
		/// node named by the level id.
		/// </summary>
		private static Dictionary<string, object> GetLevelRewards(int _level)
		{
			return DeltaDNAHelper.GetRewardNode(ServicesByType.GetService<ILevelInfoProvider>().GetRewardsAtLevel(_level), LevelInfoUtils.GetLevelID(_level));
		}
		
		/// <summary>
		/// Thin pass-throughs to the ValleRia analytics logger. Only the object-params overload is
		/// used in this class.
		/// </summary>
		private static void LogEvent(string _id)
		{
			ValleRia.Core.SW.Analytics.LogEvent(_id);
		}
		
		private static void LogEvent(string _id, object _params)
		{
			ValleRia.Core.SW.Analytics.LogEvent(_id, _params);
		}
		
		private static void LogEvent(string _id, string _key, string _value)
		{
			ValleRia.Core.SW.Analytics.LogEvent(_id, _key, _value);
		}

		/// <summary>
		/// Chooses which order counter and key a transaction event carries. Unlock is used for
		/// virtual-money and collected items, and Purchase for real-money buys.
		/// </summary>
		public enum TransactionType
		{
			Unlock = 0,
			Purchase = 1
		}
	}
}
