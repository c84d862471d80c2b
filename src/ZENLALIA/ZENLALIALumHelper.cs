/*
 * Wraps the game's backend client in a single helper that the rest of the game calls for
 * purchases, rewards, feature access, store listings, energy timing, device identity and choosing
 * a user profile. Commands such as buy, collect and IAP purchases are sent as named transaction
 * rules through one private ExecuteRule call, and their outcomes come back later as
 * TransactionComplete events handled in notify. Read-only queries mostly read the backend's
 * resource catalogue, the user's owned resources and runtime environment variables, and fall back
 * to built-in defaults when a variable is absent. Profile selection is spread across two events:
 * the list of available tokens is kept in m_tokens while an alert is shown, and the button pressed
 * when that alert closes picks the token to dispatch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Commands;
using Brimenex.Resources;
using ValleRia.Analytics;
using ValleRia.Core;
using ValleRia.Collections;
using ZENLALIA;
using TinyJSON;
using ValleRia.PersistentStorage;
using Brimenex.State;
using Brimenex.Offline.Transactions;
using Brimenex.ExpiringAccess;
using Brimenex.Authentication;
using ValleRia.Application;
using Brimenex.Content;
using Brimenex.Content.Core;
using Brimenex.Core;
using ZENLALIA.Content;
using ValleRia.Events;
using Brimenex.Events;
using Brimenex.Transactions;
using ZENLALIA.Scenes;
using Brimenex.GameMetrics;
using Brimenex.DeviceInfo;
using ValleRia.StlAbstraction;
using System.IO;
using ValleRia.Logging;
using ValleRia.Alerts;

namespace ZENLALIA
{
    public class ZENLALIALumHelper : EventDispatcher, IEventReceiver
    {
        /// <summary>
        /// Built by the static initializer the first time the type is used, so the constructor's
        /// listener registration and device-info setup happen then, once per process.
        /// </summary>
        private static ZENLALIALumHelper instance = new ZENLALIALumHelper();

        /// <summary>
        /// Keys and alert contexts used by the members below; kContextSelectUserToken tags the
        /// profile-choice alert so HandlePlayerTokenChoice can ignore every other alert that
        /// closes.
        /// </summary>
        private const string kCachedUserToken = "last_user_token";
        private const string kContextSelectUserToken = "select_user_token";

        private const string kVarEnergyRefillDelays = "nrg_refill_delays_sec";
        private const string kVarEnergyRefillDelaysExtension = "nrg_refill_delays_sec_extension";

        private const string kCustomMinigameOrder = "minigames_ordered";
        private const string kUseCustomMinigameOrder = "minigames_order_active";

        private const string kStoredDeviceIDs = "all_device_ids";

        /// <summary>
        /// Used only when the runtime variable is absent: each holds five delays of 900 seconds (15
        /// minutes), parsed by the private GetEnergyRefillDelays overload.
        /// </summary>
        private const string ENERGY_REFILL_DELAYS_FALLBACK = "900,900,900,900,900";
        private const string ENERGY_REFILL_DELAYS_EXTENSION_FALLBACK = "900,900,900,900,900";

        /// <summary>
        /// Resource IDs whose collection counts as a token gift; IsTokenGiftEvent checks a collect
        /// transaction's resource list against them, and GetAlertMsgForGift maps the same eight IDs
        /// to alert text keys.
        /// </summary>
        public readonly string[] GIFT_RESOURCES = new string[] { "FacebookShare", "FBConnectReward", "FacebookLike", "TwitterFollow", "WatchCredits", "RateGame", "FeedbackSurvey", "TellAFriend" };

        private ILuminusDeviceInfoProvider m_deviceInfoProvider;
        /// <summary>
        /// Filled by DisplayAvailableUserTokens and read by HandlePlayerTokenChoice, so it must be
        /// set before the profile-choice alert can close.
        /// </summary>
        private List<Token> m_tokens;

        #region signleton
        private ZENLALIALumHelper()
        {
            // Listening to its own dispatcher and to the proxy routes both sources of events into
            // notify, which reacts only to the event types it checks for.
            AddListener(this);
            LuminusDispatchProxy.Instance.AddListener(this);
            // Built once here and returned by DeviceInfoProvider afterwards, so the device ID
            // chosen at startup holds for the rest of the session.
            m_deviceInfoProvider = CreateDeviceInfoProvider();
        }

        public static ZENLALIALumHelper Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        #region commands
        /// <summary>
        /// Each command below sends a transaction rule by name with a resource list and string
        /// parameters; results arrive later as a TransactionComplete event, not as a return value.
        /// </summary>
        public void UnlockResource(string _resource)
        {
            ExecuteRule("buy", new List<string> { _resource }, new Dictionary<string, string>());
        }

        public void CollectResource(string _resource)
        {
            ValleRia.Logging.Logger.Debug("Will now collect resource: " + _resource);
            // The "collect" rule also drives notify: a successful collect reports analytics and,
            // for gift resources, shows the token alert.
            ExecuteRule("collect", new List<string> { _resource }, new Dictionary<string, string>());
        }

        public void ExecuteGameScoreRule(Dictionary<string, string> _gameParams)
        {
            ValleRia.Logging.Logger.Debug("ExecuteGameScoreRule() params: " + _gameParams.Dump());
            // Passes a null resource list; the rule gets everything it needs from the game
            // parameters.
            ExecuteRule("game_score", null, _gameParams);
        }

        public void ExecutePlayGameRule(string _minigame)
        {
            Dictionary<string, string> paramDictionary = new Dictionary<string, string>();
            paramDictionary.Add("mini_game", _minigame);

            ExecuteRule("play_game", null, paramDictionary);
        }

        public void ExecuteWatchRewardedVideoRule(string _rewardResourceID)
        {
            ExecuteRule("rewarded_ad", new List<string> { _rewardResourceID }, new Dictionary<string, string>());
        }

        public void ExecuteConsumeVoucherRule(string _voucherResourceID, int _quantity)
        {
            // The quantity is sent as a string because every rule parameter is a string-to-string
            // map entry.
            ExecuteRule("consume_voucher", new List<string> { _voucherResourceID }, new Dictionary<string, string>() {
                { "quantity", _quantity.ToString() }
            });
        }

        public void ExecuteBuyIAPRule(string _iapProductID, string _receipt, float _price, string _locale, string _currencyCode)
        {
            // An unknown product ID leaves iapResourceID empty, so the rule still runs, with a
            // resource list holding one empty string.
            GameResource iapResource = GetResourceByIapProductID(_iapProductID);
            string iapResourceID = string.Empty;

            if (iapResource != null)
            {
                iapResourceID = iapResource.Name;
            }

            Dictionary<string, string> dictParams = new Dictionary<string, string>() {
                { "receipt-data", _receipt},
                { "store", GetStoreID() },
                { "price", _price.ToString() },
                { "locale", _locale },
                { "currency", _currencyCode }
            };
            ExecuteRule("buy_iap", new List<string>() { iapResourceID }, dictParams);
        }

        public void ExecuteDailyRewardRule()
        {
            ExecuteRule("daily_reward", new List<string> { }, new Dictionary<string, string>());
        }

        public void UpdateMetric(MetricModifyAction _action, string _key, string _value)
        {
            // Unlike the other commands this goes through "update_user_metric" rather than the
            // transaction rule path.
            Luminus.Instance.ExecuteCommand(new BasicCommand("update_user_metric", new MetricStateParams(_action, _key, _value)));
        }

        public void ExecuteRequestLuckySpinWheel()
        {
            // Current and maximum energy are read from the energy service at call time and sent as
            // strings, so the wheel is requested against the player's energy at this moment.
            ExecuteRule("get_lucky_spin_wheel", new List<string> { }, new Dictionary<string, string>
                                                                                {
                                                                                    {"energy", ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().Energy.ToString()},
                                                                                    {"max_energy", ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().MaxEnergy.ToString()}
                                                                                }
            );
        }

        public void ExecuteRequestLuckySpinPrize()
        {
            ExecuteRule("get_lucky_spin_prize", new List<string> { }, new Dictionary<string, string> 
                                                                                {
                                                                                    {"energy", ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().Energy.ToString()},
                                                                                    {"max_energy", ValleRia.Application.ServicesByType.GetService<IEnergyMgr>().MaxEnergy.ToString()}
                                                                                }
            );
        }

        public void ExecuteCollectLuckySpinPrize()
        {
            ExecuteRule("collect_lucky_spin_prize", new List<string> { }, new Dictionary<string, string>());
        }

        public void ExecuteCollectLuckySpinGrandPrize()
        {
            ExecuteRule("collect_lucky_spin_grand_prize", new List<string> { }, new Dictionary<string, string>());
        }

        public void CheckCollectAccountReward()
        {
            ValleRia.Logging.Logger.Debug("  CheckCollectAccountReward() -- user has: FBConnectReward --> " + Luminus.Instance.UserHasResource("FBConnectReward"));
            // Collects the account reward only if it is not already owned, so calling this
            // repeatedly grants it at most once from this side.
            if (!Luminus.Instance.UserHasResource("FBConnectReward"))
            {
                Instance.CollectResource("FBConnectReward");
            }
        }

        #endregion

        /// <summary>
        /// A null ID is never unlocked, and owning a consumable resource does not count as
        /// unlocking it; only owned non-consumables do.
        /// </summary>
        public bool IsFeatureUnlocked(string _featureResourceID)
        {
            if (_featureResourceID == null)
            {
                return false;
            }

            return IsResourceNonConsumable(_featureResourceID) && Luminus.Instance.UserHasResource(_featureResourceID);
        }

        public bool IsMiniGameUnlocked(string _minigameResourceID)
        {
            return IsFeatureUnlocked(_minigameResourceID);
        }

        public bool IsDailyBoostUnlocked
        {
            get
            {
                return ValleRia.Application.ServicesByType.GetService<IFeatureAccessProvider>().IsDailyBoostAccessible;
            }
        }

        public bool IsQuickGameUnlocked
        {
            get
            {
                return ValleRia.Application.ServicesByType.GetService<IFeatureAccessProvider>().IsQuickGameAccessible;
            }
        }

        public bool IsCustomWorkoutUnlocked
        {
            get
            {
                return ValleRia.Application.ServicesByType.GetService<IFeatureAccessProvider>().IsCustomWorkoutAccessible;
            }
        }

        public bool IsFeaturePremiumOnly(string _resourceID)
        {
            return GameAvailUtils.IsPremiumOnly(_resourceID);
        }

        public IList<string> AllPremiumGames
        {
            get
            {
                // Filters the full mini-game list through GameAvailUtils.IsPremiumOnly and copies
                // the result into a new list on every read.
                return MiniGameTypes.AllMiniGames.Where(item => { return IsFeaturePremiumOnly(item); }).ToList();
            }
        }

        public string GetUsersFirstVersion()
        {
            // Prefers the version recorded in the backend metrics and falls back to the app's own
            // first-version value when no metric exists.
            string version = Luminus.Instance.GameMetricsMgr.GetMetric<string>("first_version", null);
            if (version == null)
            {
                version = SW.AppHelper.FirstVersion;
            }
            return version;
        }

        public bool UserHasAccessToPremiumGame(string _minigameResourceID)
        {
            // A FreePass unlocks every premium game; otherwise the game's own non-consumable must
            // be owned.
            return (Instance.IsFeatureUnlocked("FreePass") || IsMiniGameUnlocked(_minigameResourceID));
        }

        public bool UserHasAccessToStats()
        {
            return ValleRia.Application.ServicesByType.GetService<IFeatureAccessProvider>().IsStatsAccessible;
        }

        public bool UserHasAccessToPremiumFeatures()
        {
            return ValleRia.Application.ServicesByType.GetService<IFeatureAccessProvider>().IsPremiumContentAccessible;
        }

        public bool IsResourceNonConsumable(string _resourceID)
        {
            FriendlyGameResource resource = new FriendlyGameResource(Luminus.Instance.ResourceMgr.GetResource(_resourceID));
            // A resource with neither trait counts as non-consumable, because the check is the
            // non-consumable trait or the absence of the consumable trait.
            return resource.HasTrait(ContextConsts.kTraitNonConsumable) || !resource.HasTrait(ContextConsts.kTraitConsumable);
        }

        public bool IsResourceIAP(string _resourceID)
        {
            FriendlyGameResource resource = new FriendlyGameResource(Luminus.Instance.ResourceMgr.GetResource(_resourceID));
            return resource.HasTrait(ContextConsts.kTraitIAP);
        }

        public List<string> GetStoreMiniGames(bool _order = true)
        {
            List<FriendlyGameResource> availableMinigames = new List<FriendlyGameResource>();

            // Only mini-games that are buyable take part; hidden ones are dropped below in both
            // branches.
            foreach (GameResource minigame in Luminus.Instance.ResourceMgr.GetResourcesByTrait("minigame"))
            {
                if (minigame.HasTrait(ContextConsts.kTraitBuyable))
                {
                    availableMinigames.Add(new FriendlyGameResource(minigame));
                }
            }

            if (_order)
            {
                // With ordering, locked games come first sorted by token unlock cost, then
                // unlocked games also sorted by cost; for costs A=50 locked, B=20 locked, C=10
                // unlocked, the result is B, A, C.
                List<string> lockedMinigames = availableMinigames.Where(item => { return item.Visible == true; })
                                                        .Where(item => { return !IsMiniGameUnlocked(item.Name); })
                                                        .OrderBy(item => { return GetUnlockCost(item.Name); })
                                                        .Select(item => { return item.Name; })
                                                        .ToList();

                List<string> unlockedMinigames = availableMinigames.Where(item => { return item.Visible == true; })
                                                        .Where(item => { return IsMiniGameUnlocked(item.Name); })
                                                        .OrderBy(item => { return GetUnlockCost(item.Name); })
                                                        .Select(item => { return item.Name; })
                                                        .ToList();

                lockedMinigames.AddRange(unlockedMinigames);

                return lockedMinigames;
            }
            else
            {
                return availableMinigames.Where(item => { return item.Visible == true; }).Select(item => { return item.Name; }).ToList();
            }
        }

        public List<string> GetStoreGamemodes(bool _order = true)
        {     
            // Default order is SingleGameMode, CustomWorkout, RelaxedMode; when SingleGameMode is
            // owned and CustomWorkout is not, the first two swap so the still-locked mode is
            // listed first.
            List<string> gamemodesToReturn = new List<string>(new string[] { "SingleGameMode", "CustomWorkout", "RelaxedMode" });
            if(_order && IsFeatureUnlocked("SingleGameMode") && !IsFeatureUnlocked("CustomWorkout"))
            {
                string temp = gamemodesToReturn[0];
                gamemodesToReturn[0] = gamemodesToReturn[1];
                gamemodesToReturn[1] = temp;
            }
            return gamemodesToReturn;
        }

        public List<string> GetStoreMiscelaneous(bool _order = true)
        {
            // Resources missing from the catalogue come back null and are filtered out next, so
            // the list can be shorter than four.
            List<GameResource> miscelaneous = new List<GameResource>() { Luminus.Instance.GetResource("Stats"), Luminus.Instance.GetResource("ItemPack100"), Luminus.Instance.GetResource("ItemPack200"), Luminus.Instance.GetResource("ItemPack300") };
            List<FriendlyGameResource> availableMiscelaneous = miscelaneous.Where(item => { return item != null; }).ToList().ConvertAll(item => { return new FriendlyGameResource(item); });

            if (_order)
            {
                // Same locked-then-unlocked split as the mini-game store, but kept in the fixed
                // listing order rather than sorted by cost.
                List<string> lockedMiscelaneous = availableMiscelaneous.Where(item => { return item.Visible == true; })
                                                        .Where(item => { return !IsFeatureUnlocked(item.Name); })
                                                        .Select(item => { return item.Name; })
                                                        .ToList();

                List<string> unlockedMiscelaneous = availableMiscelaneous.Where(item => { return item.Visible == true; })
                                                        .Where(item => { return IsFeatureUnlocked(item.Name); })
                                                        .Select(item => { return item.Name; })
                                                        .ToList();

                lockedMiscelaneous.AddRange(unlockedMiscelaneous);

                return lockedMiscelaneous;
            }
            else
            {
                return availableMiscelaneous.Where(item => { return item.Visible == true; }).Select(item => { return item.Name; }).ToList();
            }
        }

        private List<string> GetExplicitMinigameOrder()
        {
            // Empty entries are removed, so an unset variable gives an empty list and a value like
            // "A,,B" gives A and B.
            return new List<string>(Luminus.Instance.GetRuntimeEnvironmentVar(kCustomMinigameOrder, string.Empty).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        private bool ShouldUseExplicitMinigameOrderInQuickGame
        {
            get
            {
                // Only the exact string "1" turns the explicit order on; any other value, or none,
                // leaves it off.
                return Luminus.Instance.GetRuntimeEnvironmentVar(kUseCustomMinigameOrder, "0") == "1";
            }
        }

        public List<string> GetExplicitSkillOrder()
        {
            // The position of a skill in this list is the sort key used in
            // GetMinigamesOrderdBySkill.
            return new List<string>(Vars.i.GetStringArray("all_skills"));
        }

        public List<string> GetUnlockedMiniGames()
        {
            List<string> allGames = new List<string>();

            // Reads the user's owned resources carrying the minigame trait, so the result is what
            // the user has unlocked, not the whole catalogue.
            List<UserResourceSnip> unlockedMinigames = Luminus.Instance.UserStateMgr.GetResourcesByTraitName("minigame");

            foreach (UserResourceSnip minigame in unlockedMinigames)
            {
                allGames.Add(minigame.Name);
            }

            return allGames;
        }

        public List<string> GetDailyWorkoutGames()
        {
            // The daily list is accepted only if it has at least four IDs and every ID exists as a
            // resource; otherwise four games are produced by the deterministic generator instead.
            List<string> todaysDailyBoosts = Luminus.Instance.RuntimeEnvMgr.GetVar("daily_minigames", string.Empty).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            bool dailyBoostIsCorrupt = false;
            // For example "A,B,C" has three entries and is replaced, as is "A,B,C,X" when X is not
            // a known resource.
            if (todaysDailyBoosts.Count < 4)
            {
                dailyBoostIsCorrupt = true;
            }
            foreach (string dailyBoost in todaysDailyBoosts)
            {
                bool resourceExists = Luminus.Instance.ResourceExists(dailyBoost);
                if (!resourceExists)
                {
                    dailyBoostIsCorrupt = true;
                    break;
                }
            }
            if (dailyBoostIsCorrupt)
            {
                todaysDailyBoosts = new GlobalDeterministicDailyBoostGenerator().GetTodaysGames(4).ToList();
            }
            return todaysDailyBoosts;
        }

        public List<string> GetAvailableMiniGamesForWorkout()
        {
            return GetUnlockedMiniGames();
        }

        private IList<FriendlyGameResource> GetAllMinigames()
        {
            List<FriendlyGameResource> allGames = new List<FriendlyGameResource>();

            IList<Brimenex.Resources.GameResource> allMinigames = Luminus.Instance.ResourceMgr.GetResourcesByTrait("minigame");
            foreach (Brimenex.Resources.GameResource minigame in allMinigames)
            {
                allGames.Add(new FriendlyGameResource(minigame));
            }
            // Keeps only catalogue mini-games that also appear in MiniGameTypes.AllMiniGames, so
            // catalogue entries the client does not know are left out.
            return allGames.Where(item => { return MiniGameTypes.AllMiniGames.Contains(item.Name); }).ToList();
        }

        public List<string> GetQuickGameMinigamesOrdered()
        {
            List<string> skillOrder = GetExplicitSkillOrder();
            List<string> explicitMinigameOrder = GetExplicitMinigameOrder();
            // The explicit order is used as-is only when it is non-empty and the switch variable
            // is on; its entries are then filtered to those that exist as resources, without any
            // visibility check.
            if (explicitMinigameOrder.Count > 0 && ShouldUseExplicitMinigameOrderInQuickGame)
            {
                return FilterMinigamesByResource(explicitMinigameOrder);
            }
            return GetMinigamesOrderdBySkill();
        }

        private List<string> GetMinigamesOrderdBySkill()
        {
            IList<FriendlyGameResource> allMinigames = GetAllMinigames();
            List<string> skillOrder = GetExplicitSkillOrder();

            IEnumerable<FriendlyGameResource> allMinigamesSorted = allMinigames.Where(item => { return item.Visible == true; });
            List<string> explicitOrder = GetExplicitMinigameOrder();
            // When an explicit order exists it is applied first; names not in that order get index
            // -1 and sort ahead of listed ones.
            if (explicitOrder.Count > 0)
            {
                allMinigamesSorted = allMinigamesSorted.OrderBy(item => { return GetExplicitMinigameOrder().IndexOf(item.Name); });
            }

            // The skill sort comes last and LINQ OrderBy is stable, so the explicit order survives
            // as the tie-breaker among games sharing a first skill; games whose first skill is not
            // in the skill list get index -1 and come first.
            return allMinigamesSorted.Select(item => { return item.Name; }).ToList()
                .OrderBy(minigameID => { return skillOrder.IndexOf(MinigameInfo.GetSkills(minigameID).FirstOrDefault()); })
                .ToList();
        }

        public List<string> GetAvailableMinigamesToPlay()
        {
            return FilterAvailableMinigamesToPlay(GetQuickGameMinigamesOrdered());
        }

        public List<string> FilterAvailableMinigamesToPlay(IEnumerable<string> _games)
        {
            // Users with premium access see every game; others lose premium-only games they have
            // not unlocked individually.
            if (instance.UserHasAccessToPremiumFeatures())
            {
                return _games.ToList();
            }

            return _games.Where(item => { return !IsFeaturePremiumOnly(item) || IsMiniGameUnlocked(item); }).ToList();
        }

        public List<string> FilterMinigamesByResource(IEnumerable<string> _games)
        {
            return _games.Where(item => { return Luminus.Instance.GetResource(item) != null; }).ToList();
        }

        public ExpiringAccessInfoCollection GetExpiringAccessContentByFeatureType(string _featureType)
        {
            ValleRia.ExpiringAccess.IExpiringAccessProvider provider = ValleRia.Application.ServicesByType.GetService<ValleRia.ExpiringAccess.IExpiringAccessProvider>();
            string resourceId = null;
            IList<string> suspects = null;
            // Each feature type maps to candidate resources tried in order, so for "energy" an
            // active MonthlyPass is reported before an EnergyGenerator.
            switch (_featureType)
            {
                case "energy":
                    suspects = new List<string>() { "MonthlyPass", "EnergyGenerator" };
                    break;

                case "premium":
                    suspects = new List<string>() { "MonthlyPass" };
                    break;

                case "free-energy":
                    suspects = Luminus.Instance.ResourceMgr.GetResourcesByTrait("free-energy").ConvertAll(item => { return item.Name; });
                    break;
            }
            // Returns the content of the first candidate the expiring-access provider knows about,
            // and null when none of them has info.
            foreach (string suspect in suspects)
            {
                ValleRia.ExpiringAccess.ExpiringContent info = provider.GetFeatureInfo(suspect);
                if (info != null)
                {
                    return GetExpiringAccessContent(suspect);
                }
            }
            return null;
        }

        public ExpiringAccessInfoCollection GetExpiringAccessContent(string _featureResourceID)
        {
            FriendlyGameResource resource = new FriendlyGameResource(Luminus.Instance.GetResource(_featureResourceID));
            if (resource == null)
            {
                return new ExpiringAccessInfoCollection();
            }
            return resource.ExpiringAccessContent;
        }

        public int GetPlayerTokens()
        {
            return Luminus.Instance.GetResourceCount("tokens");
        }

        public IList<int> GetDailyRewardTokens()
        {
            List<int> availableTokens = new List<int>();
            // Reads one variable per day for days 1 to 7; a missing variable counts as 0 tokens,
            // while a non-numeric value makes Convert.ToInt32 throw.
            for (int i = 1; i <= 7; i++)
            {
                int count = Convert.ToInt32(Luminus.Instance.GetRuntimeEnvironmentVar(ZENLALIAConsts.GetDailyRewardVarID(i), "0"));
                availableTokens.Add(count);
            }
            return availableTokens;
        }

        public IList<string> GetCurrentlyUnlockableResources()
        {
            List<string> toReturn = new List<string>();

            // Candidates are resources that are both buyable and non-consumable; ones already
            // owned are skipped.
            List<GameResource> allResources = Luminus.Instance.ResourceMgr.GetResourcesByAllTraits(new List<string> { ContextConsts.kTraitBuyable, ContextConsts.kTraitNonConsumable });
            foreach (GameResource resource in allResources)
            {
                if (Luminus.Instance.UserHasResource(resource.Name))
                {
                    continue;
                }

                // Requirements and cost are both checked against the current user state, and a
                // resource without a buyable context is kept with no check at all.
                BuyableContext bc = resource.GetContext(ContextConsts.kTraitBuyable) as BuyableContext;
                if (bc != null)
                {
                    ResourceCollection requiredResources = bc.Requirements;
                    RuleExecutionResult requiredResourcesResult = RuleUtils.HasEnoughResources(Luminus.Instance.UserStateMgr.GetUserState(), requiredResources);
                    if (!requiredResourcesResult.success)
                    {
                        continue;
                    }

                    ResourceCollection requiredToPurchaseResources = bc.Cost;
                    RuleExecutionResult requiredToPurchaseResourcesResult = RuleUtils.HasEnoughResources(Luminus.Instance.UserStateMgr.GetUserState(), requiredToPurchaseResources);
                    if (!requiredToPurchaseResourcesResult.success)
                    {
                        continue;
                    }
                }

                toReturn.Add(resource.Name);
            }

            return toReturn;
        }

        public GameResource GetResourceByIapProductID(string _productID)
        {
            // Linear scan over IAP resources; the first whose IAP ID equals the product ID wins,
            // and null means no match.
            List<GameResource> iapResources = Luminus.Instance.ResourceMgr.GetResourcesByTrait(ContextConsts.kTraitIAP);
            foreach (GameResource resource in iapResources)
            {
                FriendlyGameResource fr = new FriendlyGameResource(resource);
                if (fr.IAPID == _productID)
                {
                    return resource;
                }
            }
            return null;
        }

        public FriendlyGameResource GetFriendlyResource(string _resourceID)
        {
            return new FriendlyGameResource(Luminus.Instance.GetResource(_resourceID));
        }

        public bool UserHasPurchasedIAPs()
        {
            List<UserResourceSnip> resourceList = Luminus.Instance.UserStateMgr.GetResourcesByTraitName(ContextConsts.kTraitIAP);
            return resourceList.Count > 0;
        }

        public bool UserHasPurchasedTokenIAPs()
        {
            List<UserResourceSnip> resourceList = Luminus.Instance.UserStateMgr.GetResourcesByTraitNames(new List<string> { ContextConsts.kTraitIAP, "tokens-store" });
            return resourceList.Count > 0;
        }

        public bool UserHasPurchasedLegacyIAPs()
        {
            Luminus lum = Luminus.Instance;
            // True if any one of the listed pack resources is owned.
            if (lum.UserHasResource("GamePack1") || lum.UserHasResource("GamePack2") || lum.UserHasResource("GamePack3") || lum.UserHasResource("GamePack4") || lum.UserHasResource("MultiGamePack1"))
            {
                return true;
            }
            return false;
        }

        public bool HasJustRestoredLegacyIAP(TransactionComplete _event)
        {
            // True if the transaction added any of the legacy purchase resources, which
            // HandleIAPCompleted uses to spot a restored legacy purchase.
            foreach (string resourceID in ZENLALIAConsts.ALL_LEGACY_PURCHASE_RESOURCES)
            {
                if (_event.ResourceWasAdded(resourceID)) 
                {
                    return true;
                }
            }
            return false;
        }

        public int GetUnlockCost(string _resourceID)
        {
            GameResource resource = Luminus.Instance.GetResource(_resourceID);
            if (resource != null)
            {
                // The unlock cost is the token count inside the resource's virtual cost; a
                // resource missing from the catalogue costs 0.
                return new FriendlyGameResource(resource).VirtualCost.GetResourceCount("tokens");
            }
            return 0;
        }

        public int GetTryCost(string _minigame)
        {
            // The try cost belongs to a separate try-game resource derived from the mini-game ID,
            // not to the mini-game resource itself.
            GameResource resource = Luminus.Instance.GetResource(ZENLALIAConsts.GetTryGameResourceID(_minigame));
            if (resource != null)
            {
                return new FriendlyGameResource(resource).VirtualCost.GetResourceCount("tokens");
            }
            return 0;
        }

        public float GetTryTokenRatio(string _minigame)
        {
            // Float division, so 30 tokens against a try cost of 10 gives 3.0; a try cost of 0
            // yields infinity or NaN rather than an exception.
            return Convert.ToSingle(GetPlayerTokens()) / Convert.ToSingle(GetTryCost(_minigame));
        }

        public bool PlayerHasEnoughTokensToUnlock(string _resourceID)
        {
            // A resource missing from the catalogue has cost 0, so this returns true for it.
            return GetPlayerTokens() >= GetUnlockCost(_resourceID);
        }

        public IList<TimeSpan> GetEnergyRefillDelays()
        {
            // Base delays always apply; owning EnergyExtension appends the extension delays, so
            // with both fallbacks the list grows from five to ten entries.
            List<TimeSpan> toReturn = GetEnergyRefillDelays(kVarEnergyRefillDelays, ENERGY_REFILL_DELAYS_FALLBACK);
            if (IsFeatureUnlocked("EnergyExtension"))
            {
                toReturn.AddRange(GetEnergyRefillDelays(kVarEnergyRefillDelaysExtension, ENERGY_REFILL_DELAYS_EXTENSION_FALLBACK));
            }
            return toReturn;
        }

        private List<TimeSpan> GetEnergyRefillDelays(string _varID, string _serializedFallback)
        {
            string serializedDelays = Luminus.Instance.RuntimeEnvMgr.GetVar(_varID, _serializedFallback);
            string[] tokens = serializedDelays.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            List<TimeSpan> toReturn = new List<TimeSpan>();
            foreach (string token in tokens)
            {
                // Each entry is whole seconds, so "900" becomes 15 minutes; a non-numeric entry
                // makes Convert.ToInt64 throw.
                toReturn.Add(TimeSpan.FromSeconds(Convert.ToInt64(token)));
            }
            return toReturn;
        }

        public int GetAutoRewardLevelForResource(string _resourceID)
        {
            int maxLevel = ValleRia.Application.ServicesByType.GetService<IPlayerStatsFormulaDataStorage>().MaxLevel;
            // The search starts at level 2 and returns the first level whose rewards include the
            // resource, or -1 if no level up to the maximum grants it.
            for (int i = 2; i <= maxLevel; i++)
            {
                if (IsResourceRewardedAtLevel(_resourceID, i))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool IsResourceRewardedAtLevel(string _resourceID, int _level)
        {
            ResourceCollection rewards = ValleRia.Application.ServicesByType.GetService<ILevelInfoProvider>().GetRewardsAtLevel(_level);
            // A level with no reward collection counts as not granting the resource.
            return rewards != null && rewards.GetResourceCount(_resourceID) > 0;
        }

        public string UserTokenOrLastUsed
        {
            get
            {
                return Luminus.Instance.UserTokenOrLastUsed;
            }
        }

        public Brimenex.ConnectionMode.AbstractConnectionMode.Mode InitialConnectionMode
        {
            get
            {
                // Only the configuration flag is checked here; the live mode is reported
                // separately by ConnectionMode.
                if (AppConfig.LuminusOfflineOnly)
                {
                    return Brimenex.ConnectionMode.AbstractConnectionMode.Mode.Offline;
                }
                else
                {
                    return Brimenex.ConnectionMode.AbstractConnectionMode.Mode.Online;
                }
            }
        }

        public Brimenex.ConnectionMode.AbstractConnectionMode.Mode ConnectionMode
        {
            get
            {
                return Luminus.Instance.ConnectionMode;
            }
        }

        //---------
        // main helper functions here
        //---------
        private void ExecuteRule(string _rule, List<string> _resourceList, Dictionary<string, string> _gameParams)
        {
            // Every command goes through this one path as an "execute_transaction" command
            // carrying the rule name, resources and parameters.
            Luminus.Instance.ExecuteCommand(new BasicCommand("execute_transaction", new TransactionParams(_rule, _resourceList, _gameParams)));
        }

        private string GetStoreID()
        {
            // Maps the current market to the store ID sent with an IAP receipt; a market not in
            // this list throws.
            switch (SW.CurrentPlatformMarket)
            {
                case PlatformConsts.PlatformMarket.APPLE:
                    return "apple_appstore";
                case PlatformConsts.PlatformMarket.GOOGLE_PLAY:
                    return "google_play";
                case PlatformConsts.PlatformMarket.AMAZON:
                    return "amazon_appstore";
                case PlatformConsts.PlatformMarket.WINDOWS_STORE:
                    return "windows_store";
                default:
                    throw new System.NotImplementedException("Missing store ID for platform " + SW.CurrentPlatformMarket);
            }
        }

        //---------
        // GameState device info here
        //---------
        public ILuminusDeviceInfoProvider DeviceInfoProvider
        {
            get
            {
                return m_deviceInfoProvider;
            }
        }

        private ILuminusDeviceInfoProvider CreateDeviceInfoProvider()
        {
            ValleRia.DeviceInfo.IDeviceIDProvider baseDeviceIDProvider = null;
            // In developer mode the configuration flags are checked in this order and the first
            // one set wins; outside developer mode the normal base provider is always used.
            if (SW.AppHelper.DeveloperMode && AppConfig.UseRandomLuminusToken)
            {
                baseDeviceIDProvider = new ValleRia.DeviceInfo.ConstDeviceIDProvider(new ValleRia.DeviceInfo.RandomDeviceIDProvider().DeviceId);
            }
            else if (SW.AppHelper.DeveloperMode && AppConfig.UseFixedLuminusToken)
            {
                baseDeviceIDProvider = new ValleRia.DeviceInfo.ConstDeviceIDProvider("~~DEVICE-TOKEN-GOES-HERE~~");
            }
            else if (SW.AppHelper.DeveloperMode && AppConfig.UseLuminusTokenFromList)
            {
                // The chosen device ID is taken from the base provider via an index read from
                // storage under "forced_device_id_index", defaulting to 0, and then fixed as a
                // constant.
                baseDeviceIDProvider = new ValleRia.DeviceInfo.ConstDeviceIDProvider(new ValleRia.DeviceInfo.ByIndexDeviceIDProvider(GetBaseDeviceIDProvider(), 10100, SW.Storage.Get<int>("forced_device_id_index", 0)).DeviceId);
            }
            else
            {
                baseDeviceIDProvider = GetBaseDeviceIDProvider();
            }

            ValleRia.Logging.Logger.Info("Using base device ID provider: " + baseDeviceIDProvider);

            // The base ID provider is wrapped by the Unity device-info provider, then by the
            // push-notifications decorator, and finally by the backend's own provider.
            return new LuminusDeviceInfoProvider(new ValleRia.DeviceInfo.PushNotificationsDecorator(new ValleRia.Unity.DeviceInfo.UnityDeviceInfoProvider(baseDeviceIDProvider), ValleRia.Application.ServicesByType.GetService<ValleRia.PushNotifications.TokenProviderDecorator>()), "1.0.0");
        }

        private ValleRia.DeviceInfo.IDeviceIDProvider GetBaseDeviceIDProvider()
        {
            ValleRia.Logging.Logger.Debug("Will now GetBaseDeviceIDProvider");
            // On the migration platform the ID comes from per-device file storage; elsewhere it is
            // a constant taken once from the Unity player's device ID.
            if (ShouldUseLegacyDeviceID)
            {
                return new ValleRia.DeviceInfo.StorageBasedDeviceIDProvider(StorageForDeviceID);
            }

            string deviceIDBasedOnPlayerinfo = new ValleRia.DeviceInfo.UnityDeviceIDProvider().DeviceId;
            return new ValleRia.DeviceInfo.ConstDeviceIDProvider(deviceIDBasedOnPlayerinfo);
        }

        public static PlatformConsts.Platform PlatformForDeviceIDMigration
        {
            get
            {
                return ValleRia.Application.PlatformConsts.Platform.ANDROID;
            }
        }

        public static bool SystemDeviceIDIsAllowed
        {
            get
            {
                return false;
            }
        }

        private IBroadcastingPersistentStorage StorageForDeviceID
        {
            get
            {
                return ValleRia.Application.ServicesByID.GetService<IBroadcastingPersistentStorage>("filebased_storage_per_device");
            }
        }

        private bool ShouldUseLegacyDeviceID
        {
            get
            {
                // SystemDeviceIDIsAllowed always returns false, so this is true exactly when the
                // current platform is the migration platform, Android.
                return SW.CurrentPlatform == PlatformForDeviceIDMigration && !SystemDeviceIDIsAllowed;
            }
        }

        public void notify(ValleRia.Events.Event _event)
        {
            // After a user token is applied, energy state is loaded at once, but the reset waits
            // for the next user-state change so GetEnergyRefillDelays, which checks whether
            // EnergyExtension is owned, reads the updated user state.
            if (_event.type == "UserTokenApplied")
            {
                IEnergyMgr energyMgr = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>();
                if (energyMgr != null)
                {
                    energyMgr.LoadState();
                }

                EventReceiver<UserStateChange>.ListenOnce(Luminus.Instance, (ev) =>
                {
                    if (energyMgr != null)
                    {
                        energyMgr.Reset(GetEnergyRefillDelays());
                    }
                });
            }
            else if (_event.type == "AvailableUserTokens")
            {
                // Starts the profile-choice flow; the matching AlertClosed event is handled in the
                // next branch.
                AvailableUserTokens availableTokenEvent = _event as AvailableUserTokens;
                DisplayAvailableUserTokens(GetAvailableTokens(availableTokenEvent));
            }
            else if (_event.type == "AlertClosed")
            {
                HandlePlayerTokenChoice(_event as AlertClosed);
            }
            else if (_event.type == "TransactionComplete")
            {
                TransactionComplete tce = _event as TransactionComplete;
                // A collect of a gift resource shows how many tokens the transaction added, read
                // from the result's state difference.
                if (IsTokenGiftEvent(tce, GIFT_RESOURCES))
                {
                    int visibleTokens = tce.Results.DiffState.GetResourceCount("tokens");
                    ShowGiftedTokens(visibleTokens, tce.MainResourceID);
                }

                // Analytics for a collect are sent only when the main resource was actually added.
                if (tce.MatchesTransactionRule("collect"))
                {
                    if (tce.MainResourceWasAdded())
                    {
                        ZENLALIAAnalytics.instance.ItemCollected(tce.MainResourceID);
                    }
                }
                else if (tce.MatchesTransactionRule("buy_iap"))
                {
                    HandleIAPCompleted(tce);
                }
            }
        }

        private void HandleIAPCompleted(TransactionComplete _event)
        {
            // Failed IAP transactions are ignored here; successful ones go to the IAP helper
            // first, and the legacy restore is reported after that.
            if (_event.Success)
            {
                ACBIAPHelper.Instance.HandleSuccessfulIAPTransaction(_event);
                if (HasJustRestoredLegacyIAP(_event)) 
                {
                    ZENLALIAAnalytics.instance.FlowEvent("ACBv1PayingUserRestoredPurchases");
                    ZENLALIAAnalytics.instance.ImportantUserEvent("ios_legacy_user_profile_type", "PAYING");
                }
            }
        }

        public bool IsTokenGiftEvent(TransactionComplete _event, string[] _resourceIDs)
        {
            bool result = false;
            // Only "collect" transactions can be gifts; the transaction's requested resource list
            // must contain at least one of the given IDs.
            if (_event.MatchesTransactionRule("collect"))
            {
                List<string> recievedResources = _event.Results.TransactionParams.resourceList;
                bool isFacebookLikeEvent = false;
                foreach (string resourceID in _resourceIDs)
                {
                    if (recievedResources.Contains(resourceID))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
        private void ShowGiftedTokens(int _tokens, string _resourceID)
        {
            // Zero or negative token differences show nothing, and the alert appears only when the
            // current scene is a GraphicLayer.
            if (_tokens <= 0)
            {
                return;
            }
            string alertMsgForGift = GetAlertMsgForGift(_resourceID);
            if (alertMsgForGift != null)
            {
                GraphicLayer graphicLayer = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as GraphicLayer;

                if (graphicLayer != null)
                {
                    graphicLayer.ShowTokenAlert(string.Format("{0} {1}", _tokens, TextManager.Translate(alertMsgForGift)));
                }
            }
            else
            {
                // A resource with no text key is logged as an error instead of showing an alert.
                ValleRia.Logging.Logger.Error("Missing lemma for token gift, resource=" + _resourceID);
            }
        }

        private string GetAlertMsgForGift(string _resourceID)
        {
            // Returns the text key translated for the alert, or null for any resource not listed.
            switch (_resourceID)
            {
                case "FacebookLike":
                    return "alertMsg_FB_LIKE";

                case "FBConnectReward":
                    return "alertMsg_ACCOUNT_SIGNUP";

                case "FacebookShare":
                    return "alertMsg_FB_SHARE";

                case "WatchCredits":
                    return "alertMsg_WATCH_CREDITS";

                case "TwitterFollow":
                    return "alertMsg_TWITTER_FOLLOW";

                case "RateGame":
                    return "alertMsg_RATE_GAME";

                case "FeedbackSurvey":
                    return "alertMsg_FEEDBACK_SURVEY";

                case "TellAFriend":
                    return "alertMsg_TELL_A_FRIEND";
            }
            return null;
        }

        public IList<string> GetAllUserTokensUsedOnDevice()
        {
            // Each subfolder under the profile's cache path stands for one token, and only the
            // final folder name of each path is returned.
            string pathToCachedTokens = ValleRia.IO.PathUtils.Combine(Brimenex.Core.Paths.GetProfilePath(UnityEngine.Application.persistentDataPath), "cache", "cache");
            IDirectory directory = DirectoryFactoryMethod.GetDirectoryFactory().GetDirectoryInstance(pathToCachedTokens);
            IList<string> pathsToTokens = directory.GetDirectories();
            return pathsToTokens.ToList().ConvertAll(Path.GetFileName);
        }

        public void UpdateStoredDeviceIDs()
        {
            IBroadcastingPersistentStorage storage = ValleRia.Application.ServicesByID.GetService<IBroadcastingPersistentStorage>("filebased_storage_per_device");
            IList<string> allDevices = AllStoredDevices;
            string currentDeviceID = Instance.DeviceInfoProvider.DeviceId;
            // The current device ID is appended only if absent, so repeated calls do not add
            // duplicates; the whole list is then written back as one string.
            if (!allDevices.Contains(currentDeviceID))
            {
                allDevices.Add(currentDeviceID);
            }
            storage.Set(kStoredDeviceIDs, ValleRia.Utils.String.StringUtils.Join(allDevices, "‡‡"));
        }

        public IList<string> AllStoredDevices
        {
            get
            {
                IBroadcastingPersistentStorage storage = ValleRia.Application.ServicesByID.GetService<IBroadcastingPersistentStorage>("filebased_storage_per_device");
                string allDevices = storage.Get<string>(kStoredDeviceIDs, string.Empty);
                // An unset value yields an empty list because empty entries are removed during the
                // split.
                return ValleRia.Utils.String.StringUtils.Split(allDevices, "‡‡", StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        public bool ShouldDisplayRemoveAdsProduct()
        {
            // Returns false if the user owns a legacy pack, either token container resource or a
            // FreePass; true otherwise.
            if (Instance.UserHasPurchasedLegacyIAPs())
            {
                return false;
            }
            if (Luminus.Instance.UserHasResource("TokensSafe")
                || Luminus.Instance.UserHasResource("TokensBox"))
            {
                return false;
            }
            if (Luminus.Instance.UserHasResource("FreePass"))
            {
                return false;
            }
            return true;
        }

        public void SelectUserToken(Token _token)
        {
            SW.Logger.Debug(this + " will now SelectUserToken");
            // Sent through this helper's dispatcher, so listeners registered on the helper receive
            // the chosen token.
            DispatchEvent(new SelectUserToken(_token));
        }

        private void HandlePlayerTokenChoice(AlertClosed _event)
        {
            // Every closed alert reaches notify, so alerts from other contexts are ignored here.
            if (_event.Alert.Context != kContextSelectUserToken)
            {
                return;
            }

            int clickedIndex = -1;
            // With two tokens the alert has OK and Cancel mapped to the first and second;
            // otherwise Yes, No and Cancel map to the first three tokens.
            if (m_tokens.Count == 2)
            {
                switch (_event.PressedButton)
                {
                    case AlertButtonType.OK:
                        SelectUserToken(m_tokens[0]);
                        break;
                    case AlertButtonType.Cancel:
                        SelectUserToken(m_tokens[1]);
                        break;
                }
            }
            else
            {
                switch (_event.PressedButton)
                {
                    case AlertButtonType.Yes:
                        SelectUserToken(m_tokens[0]);
                        break;
                    case AlertButtonType.No:
                        SelectUserToken(m_tokens[1]);
                        break;
                    case AlertButtonType.Cancel:
                        SelectUserToken(m_tokens[2]);
                        break;
                }
            }
        }

        private IEnumerable<Token> GetAvailableTokens(AvailableUserTokens _event)
        {
            return _event.Tokens;
        }

        private void DisplayAvailableUserTokens(IEnumerable<Token> _tokens)
        {
            // The tokens are copied into a fresh list, replacing any earlier set, so the indexes
            // shown in the alert match the ones HandlePlayerTokenChoice uses.
            m_tokens = new List<Token>();
            foreach (Token t in _tokens)
            {
                m_tokens.Add(t);
            }

            // Registering with the alert system is what routes the later AlertClosed event into
            // notify.
            SW.Alerts.AddListener(this);

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.AppendFormat(TextManager.Translate("selectUserToken_msg_format"), m_tokens.Count);
            stringBuilder.AppendLine();
            for (int i = 0; i < m_tokens.Count; i++)
            {
                // Lists each token numbered from 1, matching the numbering of the option buttons.
                stringBuilder.AppendFormat("{0}. {1}\n", i + 1, GetTokenInfo(m_tokens[i]));
            }

            // Two tokens use a two-button alert; any other count uses the three-button alert,
            // which offers three options.
            if (m_tokens.Count == 2)
            {                
                SW.Alerts.ShowOKCancelAlert(
                    TextManager.Translate("selectUserToken_title"),
                    stringBuilder.ToString(),
                    string.Format(TextManager.Translate("selectUserToken_profileOption_format"), 1),
                    string.Format(TextManager.Translate("selectUserToken_profileOption_format"), 2),
                    kContextSelectUserToken);
            }
            else
            {
                SW.Alerts.ShowYesNoCancelAlert(
                    "Multiple user profiles detected",
                    stringBuilder.ToString(),
                    string.Format(TextManager.Translate("selectUserToken_profileOption_format"), 1),
                    string.Format(TextManager.Translate("selectUserToken_profileOption_format"), 2),
                    string.Format(TextManager.Translate("selectUserToken_profileOption_format"), 3),
                    kContextSelectUserToken);
            }
        }

        private string GetTokenInfo(Token _token)
        {
            // Shows the token's unique ID, creation date in the current culture's short date
            // pattern, action count and in-app purchase count.
            return string.Format("{0}, created on {1}, actions:{2}, In-App Purchases: {3}", _token.UniqueId, _token.Created.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern), _token.Transactions, _token.IAPs);
        }
    }
}
