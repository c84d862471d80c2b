/*
 * Builds the app's service registry at startup by registering implementations in ServicesByType,
 * keyed by interface type, and in ServicesByID, keyed by string. SetupCoreUtils runs first and
 * adds random sources, per-device storage, connectivity detectors and flag managers. SetupAll then
 * adds per-user storage and the game, level, perk, offer, history, ad and auth services. The other
 * public Setup methods add energy, lucky spin, notifications, ad publisher, play session and
 * campaign activation services one group at a time. Many registrations read services added earlier
 * through GetService, so the order of calls both inside and between these methods matters.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ZENLALIA;
using ZENLALIA.Competition;
using ZENLALIA.Content;
using ZENLALIA.Content.Personalization;
using ZENLALIA.Events.EventTypes;
using ZENLALIA.Flow;
using ZENLALIA.History;
using ZENLALIA.Offers;
using ZENLALIA.Perks;
using ZENLALIA.PromoCampaigns;
using Brimenex.Authentication;
using Brimenex.Core;
using Brimenex.ExpiringAccess;
using Brimenex.GameMetrics;
using Brimenex.Offers;
using Brimenex.PromoCampaigns;
using Brimenex.Resources;
using Brimenex.Servercomm.Serialization;
using Brimenex.State;
using ValleRia;
using ValleRia.Ads;
using ValleRia.Application;
using ValleRia.Application.AppStateChange;
using ValleRia.CampaignActivation;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.ExpiringAccess;
using ValleRia.IO;
using ValleRia.LocalNotifications;
using ValleRia.Logging;
using ValleRia.Network.Connectivity;
using ValleRia.Network.Connectivity.Events;
using ValleRia.Notifications;
using ValleRia.Offers;
using ValleRia.PersistentStorage;
using ValleRia.PromoCampaigns;
using ValleRia.PushNotifications;
using ValleRia.Serialization;
using ValleRia.Social;
using ValleRia.Utils.Date;
using FBUserParserJSON = Brimenex.Authentication.Parsing.FB.UserParserJSON;
using GoogleUserParserJSON = Brimenex.Authentication.Parsing.Google.UserParserJSON;
using PushNotificationsDelayedTokenProviderFactory = ValleRia.PushNotifications.DelayedTokenProviderFactory;
using PushNotificationsTokenProviderFactory = ValleRia.PushNotifications.TokenProviderFactory;

namespace ZENLALIA
{
	/// <summary>
	/// Static registrar with no instance state except the initialized flag; every method works only
	/// by adding to or reading from the two global service locators.
	/// </summary>
	public static class ServicesSetup
	{
		/// <summary>
		/// Minimum minigame count passed to GameUsageAvailDisplayFilter for the offer panel filter
		/// in SetupOffers; the banner constant below plays the same role for the banner filter.
		/// </summary>
		public const int MinMinigamesToAllowOfferPanel = 7;
		public const int MinMinigamesToAllowOfferBanner = 7;
		/// <summary>
		/// Promo event thresholds, set higher than the offer thresholds (15 against 7).
		/// </summary>
		public const int MinMinigamesToAllowPromoEventBanner = 15;
		public const int MinMinigamesToAllowPromoEventPanel = 15;
		
		/// <summary>
		/// Guard read at the top of SetupAll; when true, SetupAll registers nothing.
		/// </summary>
		static bool initialized = false;
		
		#region Public methods
		
		/// <summary>
		/// Setups the core utilities.
		/// Generally this should be done once, as earlier as possible, before anything else.
		/// </summary>
		public static void SetupCoreUtils()
		{
			// System

			// Seeded by the start of the current day.
			var startOfDayRandom = new System.Random((int)DateUtils.GetStartOfDayTimestamp(DateTime.Now));
			// The seed depends only on the start-of-day timestamp, so every process started on the
			// same local day gets the same seed and the same number sequence from this service.
			// The next day gives a new seed.
			ServicesByID.AddService("start_of_day", startOfDayRandom);

			var random = new System.Random();
			// Time-seeded generator, kept apart from the day-seeded one so callers needing per-day
			// repeatable values don't use up its sequence.
			ServicesByID.AddService("random", random);
			

			
			// Per-device storage.
			var perDeviceStorage = new MultiFileBasedPersistentStorage(
				new FixedPathProvider(
					PathUtils.Combine(UnityEngine.Application.persistentDataPath, "common_storage")
				)
			);
			// The storage is registered only through its broadcasting decorator, so reads and
			// writes done through the service ID pass through the decorator.
			var perDeviceBroadcastingStorage = new BroadcastingStorageDecorator(perDeviceStorage);
			ServicesByID.AddService("filebased_storage_per_device", perDeviceBroadcastingStorage);
			// Registered here because GameVersionInfoProvider near the end of this method fetches
			// IPerDeviceFlagMgr from the locator and needs it present.
			ServicesByType.AddService(typeof(IPerDeviceFlagMgr), new PersistentStorageBasedFlagMgr(SW.Storage));
			
			// Both flags are reset to false first, so a non-iOS run never keeps true values from
			// an earlier call; the iOS branch below switches them on.
			DetectorFactory.AlwaysSecureDefaultURLs = false;
			DetectorFactory.SecureDefaultURLsOnIOS = false;
			IBroadcastingDetector detector;
			// On iOS the composite detector gets two explicit raw detectors. Elsewhere it is built
			// by the overload without a detector list. Both versions pass three zero TimeSpans.
			if (SW.PlatformIsIOS)
			{
				DetectorFactory.AlwaysSecureDefaultURLs = true;

				DetectorFactory.SecureDefaultURLsOnIOS = true;
				IBroadcastingDetector detector2 = DetectorFactory.CreateCompositeDetector(
					new List<IConnectivityDetector>()
					{
						DetectorFactory.CreateRawGoogle204Detector(),
						DetectorFactory.CreateRawApple1Detector()
					},
					new TimeSpan(),
					new TimeSpan(),
					new TimeSpan()
				);
				detector = detector2;
			}
			else
			{
				IBroadcastingDetector detector2 = DetectorFactory.CreateCompositeDetector(new TimeSpan(), new TimeSpan(), new TimeSpan());
				detector = detector2;
			}
			// load services for connectivity info
			ServicesByType.AddService(typeof(IConnectivityDetector), detector);

			// Setup ConnectivityDetector and its dependencies:
			// - interval of checking connectivity
			// - name of service
			ConnectivityInitializer.CreateStatusObserver();
			// These factory settings are assigned after the detectors above were created, so any
			// detector made by DetectorFactory later in this method or elsewhere is built with
			// them.
			DetectorFactory.RedetectionIntervalSec = 30;
			DetectorFactory.TimeoutSec = 5;
			DetectorFactory.UpdateIntervalSec = 1.0f;

			// The same detector instance is registered under both IConnectivityDetector and
			// IBroadcastingDetector, so consumers of either type share one connectivity state and
			// one listener list.
			ServicesByType.AddService(
				typeof(IBroadcastingDetector),
				detector
			);
			// Separate detector that probes the backend URL and treats HTTP 200 as online. It is
			// kept under its own ID and registered with the locator as the backend detector, while
			// the general detector is added as the generic one.
			var broadcastingDetector = DetectorFactory.CreateCustomDetector(
				AppConfig.LUMINUS_SERVER_URL,
				HttpStatusCode.OK,
				TimeSpan.FromSeconds(20),
				new TimeSpan(),
				TimeSpan.FromSeconds(9)
			);
			ServicesByID.AddService("luminus_connectivity_detector", broadcastingDetector);

			DetectorLocator.Instance.AddGenericDetector(detector);
			DetectorLocator.Instance.AddBackendDetector(broadcastingDetector);

			// Runs on each connectivity result from the generic detector; the work is done only
			// for events that are both Online and of type StableStatusChanged.
			detector.AddListener(new EventReceiver<ConnectivityResult>((ev) =>
			{
				// Example: a StableStatusChanged result with status Online triggers the IAP info
				// request; an Online result of any other result type is ignored.
				if (ev.Status == ConnectionStatus.Online &&
					ev.ConnectionResultType == ConnectionResultType.StableStatusChanged)
				{
					Logger.Debug("New connectivity event: " + ev);
					// Trigger the refresh of iapProducts (if necessary).
					ACBIAPHelper.Instance.RequestIAPInfo();
					
				}
			}));

			ServicesByType.AddService(typeof(IActionPackPullService), new ActionPackProviderPullService());

			ServicesByType.AddService(typeof(StorageFlagHelper), new StorageFlagHelper(SW.Storage));
			// Needs IPerDeviceFlagMgr, which is registered earlier in this method.
			ServicesByType.AddService(typeof(GameVersionInfoProvider), new GameVersionInfoProvider(ServicesByType.GetService<IPerDeviceFlagMgr>()));
			
			// Built from SW.AppStateHelper and SW.TickAgent, so those must be usable when
			// SetupCoreUtils runs.
			ServicesByType.AddService(typeof(AppFocusAwareStopwatch), new AppFocusAwareStopwatch(
				SW.AppStateHelper,
				SW.TickAgent
			));
		}
		
		/// <summary>
		/// Setups all.
		/// Generally this should be done once, as early as possible, starting from Core, loading other stuff, etc.
		/// </summary>
		public static void SetupAll()
		{
			// A second call returns here without registering anything when initialized is true.
			if (initialized)
			{
				return; // Nothing to do.
			}

			// Must run before the sub-setups below because it registers
			// "filebased_storage_per_user", which SetupCoreGame reads for the play difficulty
			// provider.
			SetupLumBasedUtils();

			SetupCoreGame();
			SetupLevelRelated();

			SetupPerks();
			SetupGameplayPeripherals();
			SetupOffers();
			SetupHistoricalData();
			
			SetupAds();
			
			// Setting up auth-related stuff here, but could be moved to SetupLuminus
			SetupAuth();
		}

		/// <summary>
		/// Adds per-user storage, an in-memory metrics container and the per-user flag manager. The
		/// storage path comes from a token provider, so which user folder under user_storage is
		/// used depends on the token that provider supplies.
		/// </summary>
		private static void SetupLumBasedUtils()
		{
			// More storages: per-user. :)
			// Could create a "composite storage", too, that first looks in one, and
			// then, when not found, looks in the other. We may need that.
			//
			var perUserStorage = new MultiFileBasedPersistentStorage(
				new TokenBasedPathProvider(
					PathUtils.Combine(UnityEngine.Application.persistentDataPath, "user_storage"),
					new LuminusMostRecentTokenProvider()
				)
			);
			// Read by ID in SetupCoreGame and SetupEnergyRelated, so both depend on this
			// registration happening first.
			ServicesByID.AddService("filebased_storage_per_user", perUserStorage);
			
			// We use in-memory metrics only. Note, there's some other
			// metric-management going on in Core.SW.
			ServicesByID.AddService("luminus_instant_metrics", new MemoryDecoratingMetricsContainer(new AsyncMetricsStorage()));

			ServicesByType.AddService(typeof(IPerUserFlagMgr), new LumBasedFlagMgr());
		}

		#endregion

		/// <summary>
		/// Public and not called from SetupAll; it reads "filebased_storage_per_user", so it must
		/// be called after SetupAll has run SetupLumBasedUtils.
		/// </summary>
		public static void SetupEnergyRelated()
		{
			ServicesByType.AddService(typeof(IEnergyMgr), new EnergyMgr(
				ZENLALIALumHelper.Instance.GetEnergyRefillDelays(),
				ServicesByID.GetService<IPersistentStorage>("filebased_storage_per_user"),
				SW.TickAgent
			));

			ServicesByType.AddService(typeof(INominalEnergyCostProvider), new ConstNominalEnergyCostProvider());
			// Chain of three helpers, each wrapping the next: the Lum-based helper outermost, then
			// the voucher-based one, then the fallback innermost.
			ServicesByType.AddService(typeof(IGameAvailabilityHelper), new LumBasedGameAvaiHelper(new VoucherBasedGameAvaiHelper(new FallbackGameAvaiHelper())));
			// The real cost provider is composed from the two services registered on the lines
			// just above, so those two registrations must stay before it.
			ServicesByType.AddService(typeof(IRealEnergyCostProvider), new StandardRealEnergyCostProvider(
				ServicesByType.GetService<INominalEnergyCostProvider>(),
				ServicesByType.GetService<IGameAvailabilityHelper>()
			));
			// The supervisor and the stats storage are handed the same IEnergyMgr instance
			// registered at the top of this method.
			ServicesByType.AddService(typeof(IEnergySupervisor), new EnergySupervisor(ServicesByType.GetService<IEnergyMgr>()));
			ServicesByType.AddService(typeof(IEnergyStatsProvider), new LumBasedEnergyStatsStorage(
					ServicesByType.GetService<IEnergyMgr>(),
					ServicesByType.GetService<IEnergySupervisor>()
				)
			);
		}

		private static void SetupCoreGame()
		{
			// This doesn't need to be per-user.
			//
			ServicesByType.AddService(typeof(IDefaultInsanePolicyProvider), new ConstDefaultInsanePolicyProvider(InsaneActivationPolicyType.AllStarsBestRank));
			
			ServicesByType.AddService(typeof(IHistoricalMetricsProvider), new LumBasedHistoricalMetricsProvider());
			// The decorator wraps the Lum-based difficulty provider and also receives the
			// historical metrics provider registered on the line before.
			ServicesByType.AddService(typeof(ISkillRankDifficultyPercentProvider), new TimesPlayedBasedSkllRankDifficultyDecorator(
				new LumBasedSkillRankDifficultyPercentProvider(),
				ServicesByType.GetService<IHistoricalMetricsProvider>()
			));
			
			ServicesByType.AddService(typeof(IProgressStatsProviderFactory), new StandardProgressStatsProviderFactory());
			// The factory registered on the previous line is fetched again and used to create the
			// real provider, so these two lines must stay in this order.
			ServicesByType.AddService(typeof(IProgressStatsProvider), ServicesByType.GetService<IProgressStatsProviderFactory>().CreateRealProvider());

			ServicesByType.AddService(typeof(GameplayEvaluator), new GameplayEvaluator());
			ServicesByType.AddService(typeof(IGameHelpDecisionMaker), new GameHelpDecisionMaker());

			// Vouchers, feature access based on vouchers.
			ServicesByID.AddService("vouchers_in_memory", new MemoryBasedVoucherMgr());
			ServicesByID.AddService("vouchers_in_luminus", new LumBasedVoucherMgr());
			// Combines the two voucher managers registered just above, in-memory first and then
			// Lum-based. The same instance is used again below as one of the feature access
			// providers.
			ServicesByType.AddService(typeof(AbstractVoucherMgr), new CompositeVoucherMgr(new IFeatureVoucherMgr[]
			{
				ServicesByID.GetService<IFeatureVoucherMgr>("vouchers_in_memory"),
				ServicesByID.GetService<IFeatureVoucherMgr>("vouchers_in_luminus")
			}));
			
			// Expiring access, expiring-content-based feature access.
			var expiringAccessProvider = new BroadcastingExpiringAccessDecorator(new StandardExpiringAccessProvider(), SW.TickAgent);
			// One decorated instance is registered under both interfaces, so holders of either
			// type share one broadcasting provider.
			ServicesByType.AddService(typeof(IExpiringAccessProvider), expiringAccessProvider);
			ServicesByType.AddService(typeof(IBroadcastingExpiringAccessProvider), expiringAccessProvider);
			ServicesByType.AddService(typeof(OfflineExpiringAccessProviderActivator), new OfflineExpiringAccessProviderActivator());
			var defaultProvider = new DefaultFeatureAccessProvider();
			var signInProvider = new SignInBasedFeatureAccessProvider();
			var lumStateProvider = new LumStateBasedFeatureAccessProvider();
			var expiringContentProvider = new ExpiringContentBasedFeatureAccessProvider(ServicesByType.GetService<IExpiringAccessProvider>());
			// The composite voucher manager from above is used here as an IFeatureAccessProvider,
			// so voucher-based access is part of the main composite.
			var voucherProvider = ServicesByType.GetService<AbstractVoucherMgr>();
			var modifiableProvider = new ModifiableFeatureAccessProvider();
			ServicesByType.AddService(typeof(ModifiableFeatureAccessProvider), modifiableProvider);
			// The main composite gets all six providers. The "non_voucher_access_provider" below
			// holds the same instances except the voucher manager, so both composites share the
			// state of the modifiable provider.
			ServicesByType.AddService(typeof(IFeatureAccessProvider), new CompositeFeatureAccessProvider(new IFeatureAccessProvider[]
			{
				defaultProvider, signInProvider, lumStateProvider,
				expiringContentProvider, voucherProvider, modifiableProvider
			}));
			// Composite without the "voucher part" used for upgrading/"transaction"
			ServicesByID.AddService("non_voucher_access_provider", new CompositeFeatureAccessProvider(new IFeatureAccessProvider[]
			{
				defaultProvider, signInProvider, lumStateProvider,
				expiringContentProvider, modifiableProvider
			}));

			// Personalization-related

			// Created the generator, created a daily boost from it.
			//
			ServicesByType.AddService(typeof(IDailyBoostGenerator), new StandardDailyBoostGeneratorFactory(
				new FBBasedPersonalizationDeterminer(),
				new VarsBasedWeightProvider(),
				new LumBasedMinigameCurrentInfoFactory(
					ServicesByType.GetService<IHistoricalMetricsProvider>(),
					ServicesByType.GetService<IProgressStatsProvider>()
				)
			).CreateGenerator());
			// The date provider and the availability provider are kept apart from the boost
			// generator. Availability comes from the factory with the OncePerDayByLuminus policy.
			ServicesByType.AddService(typeof(ILastDailyBoostDateProvider), new LumBasedDailyBoostDateProvider());
			ServicesByType.AddService(typeof(IDailyBoostAvailabilityProvider), DailyBoostAvailabilityProviderFactory.Create(
				DailyBoostAvailabilityProviderPolicy.OncePerDayByLuminus
			));
			
			ServicesByType.AddService(typeof(ICompetitionStatsProvider), new RankingsBasedCompetitionStatsProvider());

			// Per-user storage from SetupLumBasedUtils; fetching it here fails to find it if
			// SetupAll's first step did not run.
			var playDifficultyDataStorage = ServicesByID.GetService<IPersistentStorage>("filebased_storage_per_user");
			ServicesByType.AddService(typeof(IPlayDifficultyTypeProvider), new PlayDifficultyTypeProvider(playDifficultyDataStorage));
			
			// Content stats based on metrics
			ServicesByType.AddService(typeof(IPlayerStatsFormulaDataStorage), new LumBasedPlayerStatsFormulaDataProvider(
				LazyResourceMgr.Instance,
				LazyRuntimeEnvMgr.Instance,
				LazyMetricsProvider.Instance,
				new MetricModifyHelper()
			));
		}

		private static void SetupGameplayPeripherals()
		{
			ServicesByType.AddService(typeof(IGuidedGameFlow), new GuidedGameFlow());
			ServicesByType.AddService(typeof(IFTUEProvider), new StandardFTUE());
			ServicesByType.AddService(typeof(ITutorialMgr), new TutorialMgr());
			ServicesByType.AddService(typeof(IQueuedBriefNotificationMgr), new QueuedBriefNotificationMgr());
		}
		
		public static void SetupLuckySpin()
		{
			ServicesByType.AddService(typeof(LuckySpinStateMgr), new LuckySpinStateMgr());
		}

		/// <summary>
		/// Called from SetupAll right after SetupCoreGame.
		/// </summary>
		private static void SetupLevelRelated()
		{
			ServicesByType.AddService(typeof(ILevelInfoProvider), new LumBasedLevelInfoProvider());
			ServicesByType.AddService(typeof(IPerkAvailabilityProvider), new LumBasedPerkAvailabilityProvider());
		}

		private static void SetupPerks()
		{
			var perkComponentCreator = new LumBasedPerkComponentCreator();
			// The slot provider is created first because CreateInventory takes it. The inventory
			// and the registered IPerkInventorySlotProvider therefore share one slot provider
			// instance.
			var perkSlotProvider = perkComponentCreator.CreateSlotProvider();
			ServicesByType.AddService(typeof(IPerkInventorySlotProvider), perkSlotProvider);
			ServicesByType.AddService(typeof(IPerkInventory), perkComponentCreator.CreateInventory(perkSlotProvider));
			ServicesByType.AddService(typeof(IPerkInfoProvider), perkComponentCreator.CreateInfoProvider(new PerkInfoStorage()));
			ServicesByType.AddService(typeof(IPerkStateProvider), perkComponentCreator.CreateStateProvider());
			// Random use result provider:
			ServicesByType.AddService(typeof(IRandomUseResultProvider), new ForceSlothOnceDecorator(new StandardRandomUseResultProvider()));
			ServicesByType.AddService(typeof(IPerkEffectExecutionHelper), new PerkExecutionHelper());
			
			ServicesByType.AddService(typeof(PerkStateHelper), new PerkStateHelper());
		}

		private static void SetupOffers()
		{
			ServicesByType.AddService(typeof(IPromoMetaStorage), new StandardPromoMetaStorage(SW.Storage));
			ServicesByType.AddService(typeof(IOfferMgr), new StandardOfferMgr());
			
			// Registered by ID before the panel filter below, because RecentlyShownDisplayFilter
			// fetches this same instance as an IEventDispatcher.
			ServicesByID.AddService("broadcasting_promo_display_factory", new BroadcastingOfferDisplayFactoryDecorator(
				new OfferPromoDisplayFactory()
			));
			ServicesByType.AddService(typeof(IOfferPriorityProvider), new BestDealFilterPriorityProviderDecorator(
				new NaiveOfferPriorityProvider(ServicesByType.GetService<IOfferMgr>())
			));

			// Shared OR filter made of the discount availability filter and the editor-only
			// filter. Both the panel filter and the banner filter include this one instance.
			var offerDisplayFilter = new ORDisplayFilter(new IOfferDisplayFilter[]
				{
					new DiscountInfoAvailDisplayFilter(),
					// Debug
					new UnityEditorDisplayFilter()
				}
			);
			var purchaseAllowedFilter = new PurchaseAllowedDisplayFilter();
			var isActiveDisplayFilter = new IsActiveDisplayFilter(ServicesByType.GetService<IOfferMgr>());
			
			// Offer panel filter: an AND of the minigame usage threshold, purchase allowed, not
			// shown within the last seven days, and the shared OR filter.
			ServicesByID.AddService("offer_panel_display_filter", new ANDDisplayFilter(new IOfferDisplayFilter[]
				{
					new GameUsageAvailDisplayFilter(ServicesSetup.MinMinigamesToAllowOfferPanel),
					
					purchaseAllowedFilter,
					new RecentlyShownDisplayFilter(
						ServicesByID.GetService<IEventDispatcher>("broadcasting_promo_display_factory"),
						SW.Storage,
						TimeSpan.FromDays(7)
					),
					offerDisplayFilter
				}
			));
			// Banner filter: like the panel filter but without the recently-shown check, and with
			// IsActiveDisplayFilter, which reads the IOfferMgr registered above.
			ServicesByID.AddService("offer_banner_display_filter", new ANDDisplayFilter(new IOfferDisplayFilter[]
				{
					new GameUsageAvailDisplayFilter(ServicesSetup.MinMinigamesToAllowOfferBanner),
					
					isActiveDisplayFilter,
					purchaseAllowedFilter,
					offerDisplayFilter
				}
			));
			
			// Promo event filtering
			var broadcastingPromoFactory = new BroadcastingPromoDisplayFactoryDecorator(new EventPromoDisplayFactory());
			ServicesByType.AddService(typeof(IEventPromoDisplayFactory), broadcastingPromoFactory);
			// The ever-shown filter receives the same decorated factory registered on the previous
			// line, together with SW.Storage.
			ServicesByType.AddService(typeof(IEventPromoDisplayFilter), new ValleRia.PromoCampaigns.EverShownDisplayFilter(broadcastingPromoFactory, SW.Storage));

			// Reads IPromoMetaStorage, the first service registered in this method.
			ServicesByType.AddService(typeof(IPromoEventPriorityProvider), new StandardPromoEventPriorityProvider(
				ServicesByType.GetService<IPromoMetaStorage>()
			));
		}

		private static void SetupHistoricalData()
		{
			ServicesByType.AddService(typeof(ISerializer), new JsonSerializer());

			ServicesByType.AddService(typeof(IHistoricalDataUnserializer), new JSONUnserializer());
			// The provider gets the unserializer registered on the line before.
			ServicesByType.AddService(typeof(IHistoricalDataProvider), new LumBasedHistoricalDataProvider(ServicesByType.GetService<IHistoricalDataUnserializer>()));
			// We place a limit of daily entries (only one per day), and overall entries too.
			ServicesByType.AddService(typeof(IHistoricalEntryCollectionFilter), new CompositeCollectionFilter(new List<IHistoricalEntryCollectionFilter>()
			{
				new OnePerDayCollectionFilter(),
				new MaxEntriesCollectionFilter(28)
			}));

			// Content stats based on metrics
			ServicesByType.AddService(typeof (IPlayerStatsFormulaDataStorage), new LumBasedPlayerStatsFormulaDataProvider(
				LazyResourceMgr.Instance,
				LazyRuntimeEnvMgr.Instance,
				LazyMetricsProvider.Instance,
				new MetricModifyHelper()
				));
		}
		
		private static void SetupAds()
		{
			ServicesByType.AddService(typeof(IAdEligibilityFilter), new StandardAdEligibilityFilter());

			ServicesByType.AddService(typeof(IAdPlacementProvider), new StandardAdPlacementProvider());
			ServicesByType.AddService(typeof(IAdRewardConfigProvider), StandardAdRewardConfigProviderFactory.CreateProvider());
		}

		private static void SetupAuth()
		{
			// These two need to be in Authentication
			ServicesByType.AddService(typeof (IAuthMetaUpdater), new SimpleAuthMetaUpdater());
			// Maps the keys "facebook" and "google" to their JSON parsers; lookups by other keys
			// depend on LocalUserParserMgr, which is not part of this file.
			ServicesByType.AddService(typeof (LocalUserParserMgr), new LocalUserParserMgr(
				new KeyValuePair<string,ILocalUserParser>("facebook", new FBUserParserJSON()),
				new KeyValuePair<string,ILocalUserParser>("google", new GoogleUserParserJSON())
			));
			ServicesByType.AddService(typeof (LocalUserRepo), new LocalUserRepo());
		}

		public static void SetupAdPublisher()
		{
			ServicesByType.AddService(typeof(IAdPublisher), MacroBasedAdPublisherFactory.GetAdPublisher());
		}

		/// <summary>
		/// Local notifications are set up before push notifications.
		/// </summary>
		public static void SetupNotifications()
		{
			SetupLocalNotifications();
			SetupPushNotifications();
		}
		private static void SetupPushNotifications()
		{
			// The token provider factory is wrapped by the delayed factory, and only its
			// TokenProvider property is registered, under the TokenProviderDecorator type.
			ServicesByType.AddService(typeof (TokenProviderDecorator), new PushNotificationsDelayedTokenProviderFactory(new PushNotificationsTokenProviderFactory("YOUR_PUSH_SENDER_ID")).TokenProvider);
			ServicesByType.AddService(typeof (NotificationsRegistrationHelper), new NotificationsRegistrationHelper("YOUR_PUSH_SENDER_ID"));
		}

		private static void SetupLocalNotifications()
		{
			ServicesByType.AddService(typeof (ValleRia.LocalNotifications.ILocalNotificationService), new LocalNotificationServiceFactory(SW.AppStateHelper).LocalNotificationService);
			// Uses the local notification service registered on the line before;
			// NotificationHelper below gets the same instance.
			ServicesByType.AddService(typeof (LocalNotificationsManager), new LocalNotificationsManager(ServicesByType.GetService<ValleRia.LocalNotifications.ILocalNotificationService>(), new LocalNotificationsFactory(), new LocalNotificationIdProvider()));

			// support generic notifications
			ServicesByType.AddService(typeof (NotificationHelper), new NotificationHelper(ServicesByType.GetService<ValleRia.LocalNotifications.ILocalNotificationService>(), SW.AppStateHelper));
		}

		/// <summary>
		/// Registers the caller's instance as it is, so whatever is passed, including null, becomes
		/// the IPlaySessionInfoProvider service.
		/// </summary>
		public static void SetupPlaySession(IPlaySessionInfoProvider _session)
		{			
			ServicesByType.AddService(typeof(IPlaySessionInfoProvider), _session);
		}

		public static void SetupDDNACampaignActivation()
		{
			// A composite holding one activation manager, wrapped in a decorator with a
			// three-second Hard timeout. The decorated instance is fetched back on the next line
			// and handed to the campaign storage.
			ServicesByType.AddService(typeof(ICampaignActivationMgr), new TimeoutActivationDecorator(new CompositeCampaignActivationMgr(new ICampaignActivationMgr[]{ new DDNACampaignActivationMgr() }), TimeSpan.FromSeconds(3), TimeoutActivationDecorator.TimeoutType.Hard));
			var activationMgr = ServicesByType.GetService<ICampaignActivationMgr>();
			ServicesByType.AddService(typeof(IPromoCampaignStorage), new MemoryPromoCampaignStorage(activationMgr));
			// The factory reads campaigns from the storage above and is wrapped in a decorator
			// that filters out expired campaigns, constructed with a one-day TimeSpan.
			ServicesByType.AddService(typeof(IPromoCampaignActivationFactory), new FilterOutExpiredCampaignActivationFactory(new CampaignActivationFactoryByProvider(ServicesByType.GetService<IPromoCampaignStorage>()), TimeSpan.FromDays(1)));
		}
	}
}
