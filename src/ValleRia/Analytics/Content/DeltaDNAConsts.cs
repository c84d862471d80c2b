/*
 * Gathers the DeltaDNA event names, parameter keys and value codes used by the analytics code, so
 * that each name is typed in one place. The Event_ constants are event IDs handed to RecordEvent,
 * and the Param_ constants are keys inside the parameter dictionaries built for those events. The
 * enums, together with GetVirtualCurrencyTypeName, supply value codes. AllEvents exposes a list of
 * the event names, which DeltaDNAAnalyticsMgr turns into its AllowSome event filter when it is
 * constructed.
 */
using System.Collections.Generic;

namespace ValleRia.Analytics.Content
{
    // http://docs.deltadna.com/advanced-integration/event-fields/#realCurrencyType
    // http://docs.deltadna.com/advanced-integration/event-fields/#productsReceived

    public static class DeltaDNAConsts
    {
        /// <summary>
        /// DeltaDNAHelper puts this value as a ResourceTrait on the resource it builds from an
        /// in-app purchase price, which marks that resource as real money rather than a game item.
        /// </summary>
        public const string REAL_CURRENCY = "real-currency"; // http://docs.deltadna.com/advanced-integration/dashboards/#exchange-virtual-currency
        /// <summary>
        /// Each Event_ value is an event ID as sent to DeltaDNA. The DeltaDNA manager's filter is
        /// built from the allEvents list below and not from these constants, so a new event
        /// constant also needs a matching entry in that list to be part of it.
        /// </summary>
        public const string Event_achievement = "achievement";
        public const string Event_adjustAttribution = "adjustAttribution";
        public const string Event_appsFlyerAttribution = "appsFlyerAttribution";
        public const string Event_characterCreated = "characterCreated";
        public const string Event_characterDeleted = "characterDeleted";
        public const string Event_characterUpdated = "characterUpdated";
        public const string Event_clientDevice = "clientDevice";
        public const string Event_engageConverted = "engageConverted";
        public const string Event_engagement = "engagement";
        public const string Event_engageResponse = "engageResponse";
        public const string Event_featureUnlocked = "featureUnlocked";
        public const string Event_gameEnded = "gameEnded";
        public const string Event_gameStarted = "gameStarted";
        public const string Event_giftReceived = "giftReceived";
        public const string Event_giftSent = "giftSent";
        public const string Event_group = "group";
        public const string Event_handAction = "handAction";
        public const string Event_handSummary = "handSummary";
        public const string Event_help = "help";
        public const string Event_inviteReceived = "inviteReceived";
        public const string Event_inviteSent = "inviteSent";
        public const string Event_itemActioned = "itemActioned";
        public const string Event_itemCollected = "itemCollected";
        public const string Event_joinTable = "joinTable";
        public const string Event_levelUp = "levelUp";
        public const string Event_matchDrawn = "matchDrawn";
        public const string Event_matchLost = "matchLost";
        public const string Event_matchObjective = "matchObjective";
        public const string Event_matchStarted = "matchStarted";
        public const string Event_matchSummary = "matchSummary";
        public const string Event_matchWon = "matchWon";
        public const string Event_messageReceived = "messageReceived";
        public const string Event_messageSent = "messageSent";
        public const string Event_missionAbandoned = "missionAbandoned";
        public const string Event_missionCompleted = "missionCompleted";
        public const string Event_missionFailed = "missionFailed";
        public const string Event_missionStarted = "missionStarted";
        public const string Event_newPlayer = "newPlayer";
        public const string Event_notificationOpened = "notificationOpened";
        public const string Event_notificationSent = "notificationSent";
        public const string Event_options = "options";
        public const string Event_playerAssist = "playerAssist";
        public const string Event_playerDefeated = "playerDefeated";
        public const string Event_playerHealed = "playerHealed";
        public const string Event_playerKill = "playerKill";
        public const string Event_playerSpawned = "playerSpawned";
        public const string Event_powerUpUsed = "powerUpUsed";
        public const string Event_productViewed = "productViewed";
        public const string Event_shopEntered = "shopEntered";
        public const string Event_skillUpgraded = "skillUpgraded";
        public const string Event_skillUsed = "skillUsed";
        public const string Event_social = "social";
        public const string Event_socialConnect = "socialConnect";
        public const string Event_socialReward = "socialReward";
        public const string Event_spinSummary = "spinSummary";
        public const string Event_support = "support";					// don't have events for things other than chats w/ Canned Messages accessed within the game
        public const string Event_transaction = "transaction";			// IAPs, spending currency in-game, or receiving currency from from a PIP jump
        public const string Event_uiInteraction = "uiInteraction";

        /// <summary>
        /// Each Param_ value is a key in an event's parameter dictionary. ParseParam passes keys
        /// through unchanged, so the SDK receives exactly the spelling written here, case included,
        /// as in UIAction next to userID.
        /// </summary>
        public const string Param_achievementID = "achievementID";
        public const string Param_achievementName = "achievementName";
        public const string Param_acquisitionChannel = "acquisitionChannel";
        public const string Param_action = "action";
        /// <summary>
        /// The manager's PushNotificationToken setter writes to the SDK's AndroidRegistrationID
        /// property directly and does not send a parameter under this key.
        /// </summary>
        public const string Param_androidRegistrationID = "androidRegistrationID";
        public const string Param_birthYear = "birthYear";
        public const string Param_browserName = "browserName";
        public const string Param_browserVersion = "browserVersion";
        public const string Param_campaign = "campaign";
        public const string Param_campaignInstance = "campaignInstance";
        public const string Param_clientVersion = "clientVersion";
        public const string Param_convertedEngagementID = "convertedEngagementID";
        public const string Param_convertedEngagementName = "convertedEngagementName";
        public const string Param_convertedEngagementType = "convertedEngagementType";
        public const string Param_convertedMessageSequence = "convertedMessageSequence";
        public const string Param_convertedVariantName = "convertedVariantName";
        public const string Param_dataVersion = "dataVersion";
        public const string Param_deviceName = "deviceName";
        public const string Param_deviceType = "deviceType";
        public const string Param_email = "email";
        public const string Param_engagementID = "engagementID";
        public const string Param_eventName = "eventName";
        public const string Param_eventParams = "eventParams";
        public const string Param_eventTimestamp = "eventTimestamp";
        public const string Param_featureName = "featureName";
        public const string Param_featureType = "featureType";
        public const string Param_gender = "gender";
        public const string Param_hardwareVersion = "hardwareVersion";
        public const string Param_ipAddress = "ipAddress";
        public const string Param_isInitiator = "isInitiator";
        public const string Param_isTutorial = "isTutorial";
        public const string Param_item = "item";
        public const string Param_itemAmount = "itemAmount";
        public const string Param_itemName = "itemName";
        public const string Param_items = "items";
        public const string Param_itemType = "itemType";
        public const string Param_levelUpName = "levelUpName";
        public const string Param_manufacturer = "manufacturer";
        public const string Param_missionID = "missionID";
        public const string Param_missionName = "missionName";
        public const string Param_notificationId = "notificationId";
        public const string Param_notificationLaunch = "notificationLaunch";
        public const string Param_notificationName = "notificationName";
        public const string Param_operatingSystem = "operatingSystem";
        public const string Param_operatingSystemVersion = "operatingSystemVersion";
        public const string Param_option = "option";
        public const string Param_paymentCountry = "paymentCountry";
        public const string Param_platform = "platform";
        public const string Param_productID = "productID";
        public const string Param_productsReceived = "productsReceived";
        public const string Param_productsSpent = "productsSpent";
        public const string Param_pushNotificationToken = "pushNotificationToken";
        public const string Param_realCurrency = "realCurrency";
        public const string Param_realCurrencyAmount = "realCurrencyAmount";
        public const string Param_realCurrencyType = "realCurrencyType";
        public const string Param_referrer = "referrer";
        public const string Param_responseDecisionpointName = "responseDecisionpointName";
        public const string Param_responseEngagementID = "responseEngagementID";
        public const string Param_responseEngagementName = "responseEngagementName";
        public const string Param_responseEngagementType = "responseEngagementType";
        public const string Param_responseMessageSequence = "responseMessageSequence";
        public const string Param_responseTransactionID = "responseTransactionID";
        public const string Param_responseVariantName = "responseVariantName";
        public const string Param_revenueValidated = "revenueValidated";
        public const string Param_reward = "reward";
        /// <summary>
        /// DeltaDNAHelper.GetRewardNode pairs this key with the caller's reward name, and pairs
        /// Param_rewardProducts with the DeltaDNA.Product returned by ConvertResources.
        /// </summary>
        public const string Param_rewardName = "rewardName";
        public const string Param_rewardProducts = "rewardProducts";
        public const string Param_schema = "schema";
        public const string Param_sdkVersion = "sdkVersion";
        public const string Param_serverVersion = "serverVersion";
        public const string Param_sessionID = "sessionID";
        public const string Param_socialPlatform = "socialPlatform";
        public const string Param_terminationReason = "terminationReason";
        public const string Param_timezoneOffset = "timezoneOffset";
        public const string Param_transactionID = "transactionID";
        public const string Param_transactionName = "transactionName";
        public const string Param_transactionReceipt = "transactionReceipt";
        public const string Param_transactionServer = "transactionServer";
        public const string Param_transactionType = "transactionType";
        public const string Param_transactorID = "transactorID";
        public const string Param_UIAction = "UIAction";
        public const string Param_UILocation = "UILocation";
        public const string Param_UIName = "UIName";
        public const string Param_UIType = "UIType";
        public const string Param_uniqueTracking = "uniqueTracking";
        public const string Param_userCountry = "userCountry";
        public const string Param_userID = "userID";
        public const string Param_userLanguage = "userLanguage";
        public const string Param_userLevel = "userLevel";
        public const string Param_userLocale = "userLocale";
        public const string Param_userScore = "userScore";
        public const string Param_userXP = "userXP";
        public const string Param_virtualCurrencies = "virtualCurrencies";
        public const string Param_virtualCurrency = "virtualCurrency";
        public const string Param_virtualCurrencyAmount = "virtualCurrencyAmount";
        public const string Param_virtualCurrencyName = "virtualCurrencyName";
        public const string Param_virtualCurrencyType = "virtualCurrencyType";

		/// <summary>
		/// The members have no explicit values, so RealCurrency is 0, VirtualCurrency is 1 and Item
		/// is 2. Inserting or reordering members changes these numbers for any code that stores or
		/// casts them.
		/// </summary>
		public enum ProductType
		{
			RealCurrency,
			VirtualCurrency,
			Item
		}

        /// <summary>
        /// Upper-case value for Param_transactionType, used when the transaction is a purchase.
        /// </summary>
        public const string ParamValue_transactionType_Purchase = "PURCHASE"; // vs REWARD

		/// <summary>
		/// Only the three members here have a case in GetVirtualCurrencyTypeName, so a new member
		/// needs a case there too or it maps to null.
		/// </summary>
		public enum VirtualCurrencyType
		{
			Grind,
			Premium,
            PremiumGrind
		}

		/// <summary>
		/// Maps a currency type to an upper-case code with its words joined by an underscore, for
		/// example PremiumGrind to PREMIUM_GRIND.
		/// </summary>
		public static string GetVirtualCurrencyTypeName (VirtualCurrencyType _type)
		{
			switch (_type) 
			{
    			case VirtualCurrencyType.Grind:
	    			return "GRIND";
		    	case VirtualCurrencyType.Premium:
			    	return "PREMIUM";
                case VirtualCurrencyType.PremiumGrind:
                    return "PREMIUM_GRIND";
		    }
            // Reached only for a value outside the three members, such as an int cast to
            // VirtualCurrencyType, and callers then get null instead of a code.
            return null;
		}

        #region All Events
        /// <summary>
        /// Backing list for AllEvents, built once when the class is first used. It lists the Event_
        /// constants in the order they are declared above. REAL_CURRENCY is not an event name and
        /// is left out.
        /// </summary>
        private static IList<string> allEvents = new List<string>{Event_achievement
            , Event_adjustAttribution
            , Event_appsFlyerAttribution
            , Event_characterCreated
            , Event_characterDeleted
            , Event_characterUpdated
            , Event_clientDevice
            , Event_engageConverted
            , Event_engagement
            , Event_engageResponse
            , Event_featureUnlocked
            , Event_gameEnded
            , Event_gameStarted
            , Event_gameStarted
            , Event_giftReceived
            , Event_giftSent
            , Event_group
            , Event_handAction
            , Event_handSummary
            , Event_help
            , Event_inviteReceived
            , Event_inviteSent
            , Event_itemActioned
            , Event_itemCollected
            , Event_joinTable
            , Event_levelUp
            , Event_matchDrawn
            , Event_matchLost
            , Event_matchObjective
            , Event_matchStarted
            , Event_matchSummary
            , Event_matchWon
            , Event_messageReceived
            , Event_messageSent
            , Event_missionAbandoned
            , Event_missionCompleted
            , Event_missionFailed
            , Event_missionStarted
            , Event_newPlayer
            , Event_notificationOpened
            , Event_notificationSent
            , Event_options
            , Event_playerAssist
            , Event_playerDefeated
            , Event_playerHealed
            , Event_playerKill
            , Event_playerSpawned
            , Event_powerUpUsed
            , Event_productViewed
            , Event_shopEntered
            , Event_skillUpgraded
            , Event_skillUsed
            , Event_social
            , Event_socialConnect
            , Event_socialReward
            , Event_spinSummary
            , Event_support
            , Event_transaction
            , Event_uiInteraction
        };

        /// <summary>
        /// Returns the same List instance each time rather than a copy, so a caller that adds or
        /// removes names changes what every later reader sees, a newly constructed DeltaDNA manager
        /// included.
        /// </summary>
        public static IList<string> AllEvents{get{ return allEvents; }}
        #endregion
    }
}
