/*
 * Builds the support and feedback e-mails and holds shared static helpers: string keys, time
 * formatting, market-specific config lookup, game-network sign-out, array shuffling and texture
 * loading. GetReportIssueMessage and GetSendFeedbackMessage fill a Message with the support
 * address from Vars, a subject from GetEmailSubjectForSupport and a body from GetEmailBody.
 * GetEmailBody calls GetInitialMessage, which embeds the GetUserInfo dump, then appends one
 * section per helper: purchases, boosts, auth, energy, perks and daily rewards. If any of those
 * helpers throws, the exception text is appended after the sections already written. The singleton
 * carries no instance state, so the order of calls does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZENLALIA;
using ZENLALIA.Content;
using ZENLALIA.Perks;
using Facebook.Unity;
using Brimenex.Core;
using Brimenex.DeviceInfo;
using Brimenex.GameMetrics;
using Brimenex.Resources;
using ValleRia;
using ValleRia.Core;
using ValleRia.Sharing;
using ValleRia.Utils.String;
using ValleRia.Games.Gamification;
using ValleRia.Unity;
using ValleRia.Application;
using ValleRia.Unity.Utils;
using ValleRia.Unity.Games.Gamification;
using UnityEngine;

/// <summary>
/// Reached either through the static helpers directly or through the lazily created instance for
/// the message builders; it has no instance fields.
/// </summary>
public class AppCommon
{
    public static readonly string kK = "YOUR_KEY_HERE";

    /// <summary>
    /// Keys for alert data; code that reads the data matches on the string value, so changing a
    /// value breaks those lookups even when the field name stays the same.
    /// </summary>
    public static readonly string kAlertTitle = "title";
    public static readonly string kAlertMessage = "message";
    public static readonly string kAlertButtonText = "button_text";
    public static readonly string kAlertSound = "sound";
    public static readonly string kConfirmationPanelNeedTokens = "not_enough_tokens";

    public static readonly string kReportIssueBody = "body";
    public static readonly string kReportIssueAttachment = "attachment";

    //Application info
    public static readonly string kAppInfo_variant = "variant";
    /// <summary>
    /// Key names for the application-info fields; each value is the literal key text, used as it
    /// stands.
    /// </summary>
    public static readonly string kAppInfo_expirationDateStr = "expirationDateStr";
    public static readonly string kAppInfo_totalDisk = "totalDisk";
    public static readonly string kAppInfo_freeDisk = "freeDisk";
    public static readonly string kAppInfo_totalMemory = "totalMemory";
    public static readonly string kAppInfo_freeMemory = "freeMemory";
    public static readonly string kAppInfo_crashMemory = "crashMemory";
    public static readonly string kAppInfo_sessionDelta = "sessionDelta";
    public static readonly string kAppInfo_model = "model";
    public static readonly string kAppInfo_platform = "platform";
    public static readonly string kAppInfo_iOSName = "iOSName";
    public static readonly string kAppInfo_iOSVersion = "iOSVersion";
    public static readonly string kAppInfo_deviceLang = "deviceLang";
    public static readonly string kAppInfo_crashedSessions = "crashedSessions";
    public static readonly string kAppInfo_crashedPercent = "crashedPercent";
    public static readonly string kAppInfo_ntpDiff = "ntpDiff";
    public static readonly string kAppInfo_addons = "addons";
    public static readonly string kAppInfo_rewardHistory = "rewardHistory";
    public static readonly string kAppInfo_lastDailyReward = "lastDailyReward";
    public static readonly string kAppInfo_lastCrashReason = "lastCrashReason";
    public static readonly string kAppInfo_currentTokens = "currentTokens";
    public static readonly string kAppInfo_usedTokens = "usedTokens";
    public static readonly string kAppInfo_earnedTokens = "earnedTokens";
    public static readonly string kAppInfo_awrdedOneTimeTokenEvents = "awrdedOneTimeTokenEvents";
    public static readonly string kAppInfo_isJailBroken = "isJailBroken";
    public static readonly string kAppInfo_lastCrashLog = "lastCrashLog";
    public static readonly string kAppInfo_lastAppLog = "lastAppLog";

    /// <summary>
    /// The shared instance.
    /// </summary>
    private static AppCommon _instance;

    //Device Patch
    public static readonly string kDevicePatchMaterial_Wood = "wood";
    /// <summary>
    /// Material and size identifiers for device patches; like the other keys, only the string
    /// values matter to code that compares them.
    /// </summary>
    public static readonly string kDevicePatchMaterial_Metal = "metal";
    public static readonly string kDevicePatchMaterial_Leather = "leather";
    public static readonly string kDevicePatchMaterial_Stone = "stone";
    public static readonly string kDevicePatchMaterial_WoodDesaturated = "wood_desat";
    public static readonly string kDevicePatchSize_Large = "large";
    public static readonly string kDevicePatchSize_Small = "small";

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>
    /// The instance.
    /// </value>
    public static AppCommon instance {
        // Created on first access; the class has no instance fields and an empty default
        // constructor, so creating it early or late costs nothing.
        get {
            if (_instance == null) {
                _instance = new AppCommon();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Get the default virtual currency.
    ///
    /// Currently we only have one virtual currency.
    /// </summary>
    ///
    /// <returns>
    /// The default virtual currency value.
    /// </returns>
    public static string GetDefaultVirtualCurrency() {
        // The single virtual currency is returned as a fixed identifier rather than read from
        // configuration.
        return "tokens";
    }

    /// <summary>
    /// Determines whether this try mode is on.
    /// </summary>
    /// <returns><c>true</c> if this instance is try mode on; otherwise, <c>false</c>.</returns>
    public bool IsTryModeOn() {
        // Always false, so any caller that branches on try mode never takes the try-mode path.
        return false;
    }

    /// <summary>
    /// Determines whether the one of packages is unlocked with the specified id.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <returns><c>true</c> if this instance is package unlocked the specified id; otherwise, <c>false</c>.</returns>
    static public bool IsGameInstalled(string id) {
        // Uses the same ownership check as IsPackageUnlocked, so both methods give the same answer
        // for the same id.
        return Luminus.Instance.UserHasResource(id);
    }

    /// <summary>
    /// Determines whether the one of packages is unlocked with the specified id.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <returns><c>true</c> if this instance is package unlocked the specified id; otherwise, <c>false</c>.</returns>
    static public bool IsPackageUnlocked(string id) {
        return Luminus.Instance.UserHasResource(id);
    }

    /// <summary>
    /// Determines whether this instance is premium version.
    /// </summary>
    /// <returns><c>true</c> if this instance is premium version; otherwise, <c>false</c>.</returns>
    static public bool IsPremiumVersion() {
        // Constant false; the developer-mode block in GetUserInfo therefore always prints
        // "Freemium version".
        return false;
    }

    /// <summary>
    /// Determines whether this instance is full content version.
    /// </summary>
    /// <returns><c>true</c> if this instance is full content version; otherwise, <c>false</c>.</returns>
    static public bool IsFullContentVersion() {
        return false;
    }

    /// <summary>
    /// Return a formatted time from seconds.
    /// </summary>
    /// <returns>The formatted time from seconds.</returns>
    /// <param name="seconds">Seconds.</param>
    public static string GetFormattedTimeFromSeconds(float seconds) {
        // TimeSpan.FromSeconds splits the float into day, hour, minute and second components, and
        // the format string is assembled from them.
        TimeSpan span = TimeSpan.FromSeconds(seconds);
        // A day, hour or minute part is written only when it is above zero, but seconds are always
        // written. For example, 3725 gives "1h 2m 5s", 3600 gives "1h 0s" and 86405 gives "1d 5s".
        // For negative input all components are negative, so only the seconds part shows (for
        // example, -90 gives "-30s").
        return string.Format((span.Days > 0 ? "{0}d " : string.Empty)+(span.Hours > 0 ? "{1}h " : string.Empty) + (span.Minutes > 0 ? "{2}m " : string.Empty) +"{3}s",span.Days, span.Hours, span.Minutes, span.Seconds );
    }

    /// <summary>
    /// The translated format chooses which arguments appear: {0} app name, {1} platform, {2}
    /// version, {3} session id, and {4} "upgr" when at least one IAP has been bought, otherwise
    /// empty.
    /// </summary>
    static string GetEmailSubjectForSupport(string _format) {
		string subject = string.Format (
			_format,
			SW.AppHelper.AppName,
			SW.CurrentPlatform.ToString(),
			SW.AppHelper.Version,
			SW.AppHelper.SessionID,
			ZENLALIA.Content.ZENLALIAMetrics.Instance.GetTotalIAPsBought() > 0 ? "upgr" : string.Empty
		);
		return subject;
	}

    /// <summary>
    /// Returns the value of a variable specific to the current marketplace and device architecture.
    /// </summary>
    /// <param name="_varID"> The variable ID</param>
    /// <returns>The variable's value</returns>

    public static string GetMarketSpecificVar(string _varID) {
		// The key is the variable id plus the market name. On Windows Store x86 or x64 builds
		// "_x86x64" is added, and on ARM builds "_ARM". For example, "store_url" becomes
		// "store_url_<market>_x86x64" on an x64 build. Other platforms get no architecture suffix.
		string varCompleteKey = _varID + "_" + SW.CurrentPlatformMarketName;

		if (Application.platform == RuntimePlatform.WSAPlayerX86) {
			varCompleteKey = varCompleteKey + "_" + AppCommon.device_x86x64;
		} else if (Application.platform == RuntimePlatform.WSAPlayerX64) {
			varCompleteKey = varCompleteKey + "_" + AppCommon.device_x86x64;
		} else if (Application.platform == RuntimePlatform.WSAPlayerARM) {
			varCompleteKey = varCompleteKey + "_" + AppCommon.device_ARM;
		}
		// The value is looked up twice, once for the log line and once for the return value.
		Debug.Log("GetMarketSpecificVar URL: " +Vars.i.GetString(varCompleteKey));
		return Vars.i.GetString(varCompleteKey);
	}

    /// <summary>
    /// Gets the default gaming network .
    /// </summary>
    public static IGameService GetDefaultGamingNetwork(){
        // Resolves the default service id from the platform factory, then asks the game-service
        // registry for the manager with that id.
        return SW.GameServices.GetManagerByID(AppCommon.GetDefaultGamingNetworkID());
    }

   public static string GetDefaultGamingNetworkID() {
        return DefaultPlatformFactory.GetDefaultServiceID();
    }

    /// <summary>
    /// Display the user information.
    /// </summary>
    /// <returns>The user information.</returns>
    private static string GetUserInfo()
    {
        // Builds the plain-text device and account block that GetInitialMessage places at the top
        // of every support e-mail body.
        ILuminusDeviceInfoProvider deviceInfoProvider = ZENLALIALumHelper.Instance.DeviceInfoProvider;
        IList<string> allUserTokens = ZENLALIALumHelper.Instance.GetAllUserTokensUsedOnDevice();

        string allUserTokensAsText = string.Empty;
        // The full token list is added only when there is more than one token. A single token
        // already appears in the "Last Token used" line.
        if (allUserTokens.Count > 1)
        {
            allUserTokensAsText = "\nAll tokens used on device: " + string.Join(", ", allUserTokens.ToArray());
        }

        IList<string> allDeviceIDs = ZENLALIALumHelper.Instance.AllStoredDevices;
        string allDevicesAsText = string.Empty;
        // Device IDs follow the same rule: the list is shown only when more than one id has been
        // stored.
        if (allDeviceIDs.Count > 1)
        {
            allDevicesAsText = "\nAll device IDs used on device: " + string.Join(", ", allDeviceIDs.ToArray());
        }

        // Sections are separated by dashed lines. Level and XP are read through the service
        // locator, each with its own lookup.
        string responseResult = "Version: " + deviceInfoProvider.AppVersion + "\n" +
            "First on device: " + SW.AppHelper.FirstVersion + ", " + 
			"First for user: " + Luminus.Instance.GameMetricsMgr.GetMetric<string>("first_version", string.Empty) + ", " +
			"Previous: " + SW.AppHelper.LastVersion + "\n" +
			"Session: " + SW.AppHelper.SessionID + ", " +
			"osSession: " + SW.AppHelper.OSSessionID + "\n" +
			"Session ID: " + SW.AppHelper.SessionUniqueID + "\n" +
			"------------------\n" +
			"Device: " + deviceInfoProvider.Model + "\n" +
			"Platform: " + deviceInfoProvider.Type + ", " + deviceInfoProvider.Market + ", " + SystemInfo.operatingSystem + "\n" +
			"Language: " + deviceInfoProvider.DeviceLanguage + "\n" +
			"Screen resolutions: " + string.Join(", ", deviceInfoProvider.ScreenResolutions.ToArray()) + "\n" +
			"------------------\n" +
			"User Token: " + Luminus.Instance.UserToken + "\n" +
			"Last Token used: " + Luminus.Instance.UserTokenOrLastUsed + allUserTokensAsText + allDevicesAsText + "\n" +
			"Device ID: " + deviceInfoProvider.DeviceId + "\n" +
			"Device token: " + deviceInfoProvider.DeviceToken + "\n" +
			"Luminus Version: " + deviceInfoProvider.LuminusVersion + "\n" +
			"------------------\n" +
			"Tokens: " + ZENLALIALumHelper.Instance.GetPlayerTokens() + "\n" +
			"Level: " + ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().Level.ToString() + "\n" +
			"XP: " + ValleRia.Application.ServicesByType.GetService<IProgressStatsProvider>().XP.ToString() + "\n" +
			"Games: " + ZENLALIAMetrics.Instance.GetGamesPlayed() + "\n" +
			"Duration: " + ZENLALIAMetrics.Instance.GetTotalDuration() + "sec\n" +
			"Upgrades Unlocked: " + ZENLALIAMetrics.Instance.GetTotalItemsUnlocked();

        // The fixed block is copied into a builder so that the developer-only lines can be
        // appended after it.
        StringBuilder sb = new StringBuilder(responseResult);

        // The extra connection-mode and version lines appear only in developer mode, so ordinary
        // users' reports never contain them.
        if (SW.AppHelper.DeveloperMode) {
            sb.AppendLine("\n");
            sb.AppendLine("~~~~~~ dev mode only ~~~~~~");
            //Helpers
            sb.AppendLine("Developer Mode");
            sb.AppendLine("Luminus initial mode: " + ZENLALIALumHelper.Instance.InitialConnectionMode);
            sb.AppendLine("Currently " + ZENLALIALumHelper.Instance.ConnectionMode);
            sb.AppendLine(IsPremiumVersion() ? "Premium Version" : "Freemium version");
            
            //helpers END
            sb.AppendLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        }
       
        return sb.ToString();
    }

    
    
    /// <summary>
    /// Shows an alert about the connection not being reachable.
    /// </summary>
    public static void ShowAlertConnectionNotReachable()
    {
        // Shows a one-button notification with translated text; the two trailing nulls are passed
        // to the panel factory as they stand.
        GenericPanel.CreateNotificationPanel(TextManager.Translate("connection_not_accessible"), TextManager.Translate("btnOK"), null, null);
    }

    /// <summary>
    /// Logout From Game Network defaultGamingNetwork
    /// </summary>
    /// <param name="defaultGamingNetwork">Default gaming network.</param>
    public static void LogoutFromGameNetwork(string defaultGamingNetwork){
        // Signs out of the named service first and then shows a confirmation. The alert text is
        // not translated and includes the raw network id.
        SW.GameServices.GetManagerByID(defaultGamingNetwork).SignOut();
        GraphicLayer.ins.ShowGenericAlert("User signed out from " + defaultGamingNetwork);
    }

    /// <summary>
    /// Shuffle an int array.
    /// </summary>
    /// <param name='arr'>
    /// Arr.
    /// </param>
    public static void ShuffleIntArray(int[] arr)
    {
        int rnd,temp;
        // A Fisher–Yates shuffle done in place. Because Unity's integer Random.Range excludes its
        // maximum, each step picks an index from i to Length-1. For example, with length 4, step 0
        // picks from 0 to 3 and step 3 can only pick 3. An empty array is left unchanged.
        for(int i = 0; i < arr.Length; i++)
        {
            rnd = i + UnityEngine.Random.Range(0, (arr.Length-i));
            temp = arr[rnd];
            arr[rnd] = arr[i];
            arr[i] = temp;
        }
    }


    public static Texture2D LoadTextureFromText(string path)
    {
        // First looks for PNG bytes stored as a text asset under the path plus ".png".
        // Resources.Load takes paths without the file extension, so ".png" is part of the asset's
        // name.
        TextAsset textAsset = Resources.Load(path + ".png") as TextAsset;
        if (textAsset != null)
        {
            // The 4x1 Alpha8 texture is only a container: LoadImage resizes it and sets the format
            // from the decoded PNG data.
            Texture2D texture = new Texture2D(4, 1, TextureFormat.Alpha8, true);
            texture.LoadImage(textAsset.bytes);

            // Removes the last four characters of the asset name, so "icon.png" becomes "icon".
            texture.name = textAsset.name.Substring(0, textAsset.name.Length - 4);

            // The text asset is released once its bytes have been decoded into the texture.
            Resources.UnloadAsset(textAsset);
            return texture;
        }
        // If there are no stored bytes, the path is loaded as an ordinary texture; the result is
        // null if neither asset exists.
        return Resources.Load(path) as Texture2D;
    }

    public static void OpenFeedbackSurvey() {
        // Each call opens the survey link, records the analytics event, and then collects the
        // "FeedbackSurvey" resource again.
        Application.OpenURL(Vars.i.GetString("survey_url"));
        ZENLALIA.ZENLALIAAnalytics.instance.Survey();
        ZENLALIA.ZENLALIALumHelper.Instance.CollectResource("FeedbackSurvey");
    }

    /// <summary>
    /// Architecture suffixes used by GetMarketSpecificVar; the x86 and x64 builds share one suffix.
    /// </summary>
    public static readonly string device_x86x64 = "x86x64";
    public static readonly string device_ARM = "ARM";

    public Message GetReportIssueMessage() {
		// The report-issue and feedback messages differ only in the translation key for the
		// subject; both use the same diagnostic body.
		Message msg = new Message();
		msg["to"] = Vars.i.GetString("support_email");
		msg["subject"] = AppCommon.GetEmailSubjectForSupport(TextManager.Translate("reportissue_email_subject"));
		msg["body"] = this.GetEmailBody();
		return msg;
	}

	public Message GetSendFeedbackMessage() {
        Message msg = new Message();
        msg["to"] = Vars.i.GetString("support_email");
        msg["subject"] = AppCommon.GetEmailSubjectForSupport(TextManager.Translate("send_feedback_email_subject"));
        msg["body"] = this.GetEmailBody();
        return msg;
    }

    public Message GetTellAFriendMessage() {
        Message msg = new Message();
        string url = Vars.i.GetString("zenlalia_website");
        // The translated template gets {0} a line break, {1} a blank line and {2} the website URL.
        // No "to" is set, so the recipient is left for the user to choose.
        string emailBody = string.Format(TextManager.Translate("tellafriend_email_body"), "\n", "\n\n", url);

        msg["subject"] = string.Format(TextManager.Translate("tellafriend_email_subject"), SW.AppHelper.AppName);
        msg["body"] = emailBody;
        return msg;
    }

    private string GetEmailBody() {
		StringBuilder sb = new StringBuilder();
		// Sections are appended in this order. If a helper throws, the sections already written
		// stay, and the exception text follows them.
		try{
			sb.Append(GetInitialMessage ());
			sb.Append("-----Upgrades----------\n");
			sb.Append(GetUnlocksOwned () + "\n");
			sb.Append(GetNonConsumableIAPs () + "\n");
			sb.Append(GetDailyBoostInfo () + "\n");
            sb.Append(GetFacebookInfo () + "\n");
            sb.Append(GetAuthInfo () + "\n");
            sb.Append(GetCurrentEnergyCapsules () + "\n");
            sb.Append("----Petbots-------\n");
            sb.Append(GetRankedPerks () + "\n");
            sb.Append(GetEquippedPerks () + "\n");
            sb.Append("----Daily Rewards---------\n");
            sb.Append(GetDailyRewardsInfo () + "\n");
        }catch(Exception ex){
			sb.Append("Exception while generating e-mail body: " + ex);
		}
		
		
		return sb.ToString();
	}

    private string GetInitialMessage() {
        // The seven line breaks leave room for the user to type above the translated
        // device-details header and the GetUserInfo dump.
        String messageText = TextManager.Translate("send_feedback_message_plaintext")+"\n\n\n\n\n\n\n" +
            TextManager.Translate("reportissue_device_details_header")+" \n\n------------------\n" + GetUserInfo() + "\n\n";
        return messageText;
    }

    /// <summary>
    /// Fills the translated template with a single boolean value: whether the daily boost is
    /// unlocked.
    /// </summary>
    private string GetDailyBoostInfo() {
        return string.Format(
            TextManager.Translate("email_body_daily_boost_info"),
            ZENLALIALumHelper.Instance.IsDailyBoostUnlocked.ToString()
        );
    }

    private string GetFacebookInfo() {
        return string.Format(
            TextManager.Translate("email_body_facebook_info"),
            ACBFBLumHelper.Instance.IsFbConnected.ToString(),
            Luminus.Instance.GetActiveAuthMethods().Any(item => item.Method == "facebook").ToString(),
            Luminus.Instance.GetPastAuthMethods().Any(item => item.Method == "facebook").ToString()
        );
    }

    /// <summary>
    /// Same shape as the Facebook section, using the Google account helper and the method name
    /// "google".
    /// </summary>
    private string GetGoogleInfo() {
        return string.Format(
            TextManager.Translate("email_body_google_info"),
            ZENLALIAGoogleAccountHelper.Instance.IsAuthenticated.ToString(),
            Luminus.Instance.GetActiveAuthMethods().Any(item => item.Method == "google").ToString(),
            Luminus.Instance.GetPastAuthMethods().Any(item => item.Method == "google").ToString()
        );
    }

    private string GetAuthInfo() {
        return string.Format(
            TextManager.Translate("email_body_auth_info"),
            Luminus.Instance.GetActiveAuthMethods().ToList().ConvertAll((item) => item.Method).Join(", "),
            Luminus.Instance.GetPastAuthMethods().ToList().ConvertAll((item) => item.Method).Join(", ")
        );
    }

    private string GetNonConsumableIAPs()
    {
        StringBuilder sb = new StringBuilder();
        // Goes through every resource name in user state, skipping the "__UserData__" entry. A
        // name is listed only if it is both non-consumable and an IAP.
        string[] tempGamemodes = Luminus.Instance.UserStateMgr.GetAllResourceNames();

        sb.Append(TextManager.Translate("email_body_non_consumable_resources"));
        foreach (string tag in tempGamemodes)
        {
            if (!tag.Equals("__UserData__"))
            {
                bool isNonConsumable = ZENLALIALumHelper.Instance.IsResourceNonConsumable(tag);
                bool isIAP = ZENLALIALumHelper.Instance.IsResourceIAP(tag);
                if (isNonConsumable && isIAP)
                {
                    // Each name is followed by ", ", so a non-empty list ends with a trailing
                    // separator.
                    sb.Append(string.Format("{0}, ", tag));
                }
            }
        }
        return sb.ToString();
    }

    private string GetUnlocksOwned()
    {
        StringBuilder sb = new StringBuilder();
        List<string> resources = new List<string>();
        // Merges the store's game modes, mini-games and miscellaneous items. Only those the user
        // owns are listed, with the same skip rule and separator as the IAP list.
        resources.AddRange(ZENLALIALumHelper.Instance.GetStoreGamemodes(true));
        resources.AddRange(ZENLALIALumHelper.Instance.GetStoreMiniGames(true));
        resources.AddRange(ZENLALIALumHelper.Instance.GetStoreMiscelaneous(true));

        sb.Append(TextManager.Translate("email_body_unlocked_resources"));
        foreach (string tag in resources)
        {
            if (!tag.Equals("__UserData__"))
            {
                bool isUnlocked = Luminus.Instance.UserHasResource(tag);
                if (isUnlocked)
                {
                    sb.Append(string.Format("{0}, ", tag));
                }
            }
        }
        return sb.ToString();
    }

    private string GetCurrentEnergyCapsules()
    {
        // Current and maximum energy are read through two separate service lookups and put into
        // the translated template.
        int tempCapsules = ValleRia.Application.ServicesByType.GetService<ZENLALIA.IEnergyMgr>().Energy;
        int maxEnergy = ValleRia.Application.ServicesByType.GetService<ZENLALIA.IEnergyMgr>().MaxEnergy;
        return string.Format(TextManager.Translate("email_body_current_energy"), tempCapsules, maxEnergy);
    }
    
    private string GetDailyRewardsInfo()
    {
        MetricsContainer container = Luminus.Instance.GameMetricsMgr.Metrics;
        StringBuilder sb = new StringBuilder();
        // Each metric is read as an int with a default of 0, so a missing metric prints as 0
        // rather than failing.
        sb.Append(string.Format("Last reward date : {0}\n", container.GetMetric<int>("dailyreward_last_reward_date", 0)));
        sb.Append(string.Format("Cycle pos : {0}\n", container.GetMetric<int>("dailyreward_last_cycle_pos", 0)));
        sb.Append(string.Format("Current reward index : {0}\n", container.GetMetric<int>("dailyreward_current_reward_index", 0)));
        sb.Append(string.Format("Current reward index norm : {0}\n", container.GetMetric<int>("dailyreward_current_reward_index_norm", 0)));
        
        return sb.ToString();
    }

    private string GetRankedPerks()
    {
        IPerkStateProvider perkStateProvider = ValleRia.Application.ServicesByType.GetService<IPerkStateProvider>();
        IPerkInfoProvider perkInfoProvider = ValleRia.Application.ServicesByType.GetService<IPerkInfoProvider>();
        StringBuilder sb = new StringBuilder();
        sb.Append(TextManager.Translate("email_body_unlocked_perks"));
        // Only ranked perks are listed, each written as "ID_rank" using the rank the user owns.
        foreach (Perk perk in perkInfoProvider.AllItems)
        {
            if (IsPerkRanked(perk.ID))
            {
                int rank = perkStateProvider.GetOwnedPerkRank(perk.ID);
                sb.Append(string.Format("{0}_{1}, ", perk.ID, rank));
            }
        }

        return sb.ToString();
    }

    private bool IsPerkRanked(string _perkID)
    {
        // A perk counts as ranked when its rank-1 resource exists and the feature with that
        // resource's name is unlocked; if either check fails, the perk is skipped.
        GameResource resource = Luminus.Instance.GetResource(PerkUtils.GetPerkNameByRank(_perkID, 1));
        if (resource == null)
        {
            return false;
        }
        if (!ZENLALIALumHelper.Instance.IsFeatureUnlocked(resource.Name))
        {
            return false;
        }

        return true;
    }

    private string GetEquippedPerks()
    {
        IPerkInventory perkInventory = ValleRia.Application.ServicesByType.GetService<IPerkInventory>();
        IPerkStateProvider perkStateProvider = ValleRia.Application.ServicesByType.GetService<IPerkStateProvider>();
        StringBuilder sb = new StringBuilder();
        sb.Append(TextManager.Translate("email_body_equipped_perks"));
        // Lists every equipped perk as "ID_rank". The closing line break, plus the one
        // GetEmailBody adds, leaves a blank line before the next section.
        foreach (string perksID in perkInventory.ActivePerks)
        {
            int rank = perkStateProvider.GetOwnedPerkRank(perksID);
            sb.Append(string.Format("{0}_{1}, ", perksID, rank));
        }
        sb.Append("\n");

        return sb.ToString();
    }
}
