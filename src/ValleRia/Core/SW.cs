/*
 * Holds every library service in one static slot, and the setters and factory methods fill those
 * slots. Init fills the app helper, dictionary, analytics, game services, default logger and
 * last-access provider. Storage, cloud storage, the app-state helper, alerts, sharer factory, app
 * store, connectivity, crash history and the platform detector stay null until their own set or
 * create call runs. The getters return the slot as it stands, so reading one before it is filled
 * gives null. Platform queries go through the detector, and the default logger is looked up in
 * loggerManager.
 */
using System;

using ValleRia.Application;
using ValleRia.Application.AppStateChange;
using ValleRia.Alerts;
using ValleRia.AppStores;
using ValleRia.PersistentStorage;
using ValleRia.Analytics;
using ValleRia.Games.Gamification;
using ValleRia.Localization;
using ValleRia.Logging;
using ValleRia.Network.Connectivity;
using ValleRia.Sharing;
using ValleRia.Crashes;
using ValleRia.CloudStorage;
using ValleRia.Tick;
using ValleRia.Utils.Time;

namespace ValleRia.Core {

	/// <summary>
	/// ValleRia library.
	/// </summary>
	public class SW {
		/// <summary>
		/// Created when the class loads, so LoggerManager and Logger can be read before Init runs.
		/// </summary>
		private static LoggerManager loggerManager = new LoggerManager();

        /// <summary>
        /// The key that SetDefaultLogger writes to and Logger reads from, so both use the same
        /// loggerManager entry.
        /// </summary>
        public const string DefaultLoggerID = "logger";

		private static AppHelper appHelper;
		private static IPersistentStorage persistentStorage;
		private static ICloudStorage cloudStorage;
		private static AbstractAppStateChangeHelper appStateHelper;
		private static ILangDictionary dictionary;
		private static AppAnalytics analytics;
		private static GameServiceClientMgr gameServices;
		private static IAlertsUI alerts;
		private static IPlatformDetector platformDetector;
		private static IServiceBasedSharerFactory sharerFactory;
		private static IAppStore appStore;
		private static IConnectivityDetector connectivityDetector;
		private static ILastAccessProvider lastAccessProvider;
		private static ICrashHistoryMgr crashHistory;

		public SW() {}

		//--------------------------------------------------
		// STATIC METHODS
		//--------------------------------------------------        
		/// <summary>
		/// Init the library with the given parameters.
		/// </summary>
		/// <param name="_appID">Application id.</param>
		/// <param name="_appName">Application name.</param>
		/// <param name="_IsDeveloperMode">Whether the app runs in development mode.</param>
	    public static void Init(string _appID, string _appName, bool _IsDeveloperMode) {
	        // Maps the flag to the helper's mode: true gives AppModeDev and false gives
	        // AppModeRelease.
	        devMode mode = _IsDeveloperMode ? devMode.AppModeDev : devMode.AppModeRelease;
	        appHelper = new AppHelper(_appID, _appName, mode);
	        dictionary = new LangDictionary(null);
	        analytics = new AppAnalytics();
	        gameServices = new GameServiceClientMgr();
            // Init overwrites the default logger with NullLogger.Instance, so a logger set before
            // Init is lost; call SetDefaultLogger after Init.
            SetDefaultLogger( NullLogger.Instance );
            // This also replaces any provider passed to SetLastAccessProvider before Init, so that
            // call has to come after Init too.
            lastAccessProvider = new StandardLastAccessProvider();
		}

		//--------------------------------------------------
		// GETTERS AND SETTERS
		//--------------------------------------------------
		public static AppHelper AppHelper {
			get { return appHelper; }
		}

		public static IPersistentStorage Storage {
			get { return persistentStorage; }
		}

		public static ICloudStorage CloudStorage {
			get { return cloudStorage; }
		}

		public static ITickAgent TickAgent {
			// This has no field of its own: it reads GlobalTick.Agent and SetTickAgent writes it,
			// so any code using GlobalTick sees the same agent.
			get { return GlobalTick.Agent; }
		}
	        
		public static AbstractAppStateChangeHelper AppStateHelper {
			get { return appStateHelper; }
		}
			
		public static ILangDictionary Dictionary {
			get { return dictionary; }
		}

		public static AppAnalytics Analytics {
			get { return analytics; }
		}

		public static GameServiceClientMgr GameServices {
			get { return gameServices; }
		}

        public static IServiceBasedSharerFactory SharerFactory {
            get { return sharerFactory; }
        }

		public static IAlertsUI Alerts {
			get { return alerts; }
		}

		public static ILoggerManager LoggerManager {
			get { return loggerManager; }
		}

		public static IAppStore AppStore {
			get { return appStore; }
		}

		public static IConnectivityDetector Connectivity {
			get { return connectivityDetector; }
		}

		public static ILastAccessProvider LastAccessProvider {
			get { return lastAccessProvider; }
		}

        public static ICrashHistoryMgr CrashHistory {
            get { return crashHistory; }
        }

        public static ILogger Logger {
            // The lookup runs on every read, so a later SetDefaultLogger applies to all callers
            // from then on.
            get { return loggerManager[ DefaultLoggerID ]; }
        }
        
		//--------------------------------------------------
		// FACTORY METHODS
		//--------------------------------------------------
		public static void CreatePersistentStorage(IStorageFactory _factory) {
            // Each call asks the factory for a storage and replaces the previous slot value.
            persistentStorage = _factory.GetStorage();
		}

		public static void CreateCloudStorage(ICloudStorageFactory _factory) {
			cloudStorage = _factory.GetStorage();
		}

		public static void SetPlatformDetector(IPlatformDetector _detector) {
			// The detector has no public getter and is read only by CurrentPlatform and
			// CurrentPlatformMarket.
			platformDetector = _detector;
		}

		public static void SetTickAgent(ITickAgent _tickAgent) {
			GlobalTick.Agent = _tickAgent;
		}

		public static void SetAppStateChangeHelper(AbstractAppStateChangeHelper _appChange) {
			appStateHelper = _appChange;
		}
		    
		public static void SetSharerFactory(IServiceBasedSharerFactory _sharerFactory) {
			sharerFactory = _sharerFactory;
		}

		public static void SetAlerts(IAlertsUI _alerts) {
			alerts = _alerts;
		}

		public static void SetAppStore(IAppStore _appStore) {
			appStore = _appStore;
		}

		public static void SetConnectivityDetector(IConnectivityDetector _detector) {
			connectivityDetector = _detector;
		}

		public static void SetLastAccessProvider(ILastAccessProvider _provider) {
			lastAccessProvider = _provider;
		}

		public static void SetCrashHistory(ICrashHistoryMgr _history) {
			crashHistory = _history;
		}

        public static void SetDefaultLogger(ILogger _logger) {
            // Rejects null so that this method never puts an empty entry under DefaultLoggerID.
            if( _logger == null ) {
                throw new ArgumentNullException( "_logger", "Setting a null logger instance is not allowed." );
            } else {
                loggerManager[ DefaultLoggerID ] = _logger;
            }
        }
		
		//--------------------------------------------------
		// INFO METHODS
		//--------------------------------------------------
		public static PlatformConsts.Platform CurrentPlatform {
			// With no detector set, this returns UNKNOWN, so every PlatformIs* property is false
			// and PlatformIsMobile and PlatformIsDesktop are both false.
			get { return platformDetector != null ? platformDetector.GetCurrentPlatform() : PlatformConsts.Platform.UNKNOWN; }
		}

		public static PlatformConsts.PlatformMarket CurrentPlatformMarket {
			get { return platformDetector != null ? platformDetector.GetCurrentPlatformMarket() : PlatformConsts.PlatformMarket.UNKNOWN; }
		}

        public static string CurrentPlatformName {
            // Built from CurrentPlatform, so it goes through the same UNKNOWN fallback when no
            // detector is set.
            get { return PlatformConsts.GetPlatformName(CurrentPlatform); }
        }

        public static string CurrentPlatformMarketName {
            get { return PlatformConsts.GetPlatformMarketName(CurrentPlatformMarket); }
        }

		public static bool PlatformIsIOS {
			get { return CurrentPlatform == PlatformConsts.Platform.IOS; }
		}

		public static bool PlatformIsAndroid {
			get { return CurrentPlatform == PlatformConsts.Platform.ANDROID; }
		}

        public static bool PlatformIsWindowsPhone {
            get { return CurrentPlatform == PlatformConsts.Platform.WINDOWS_PHONE; }
        }

        public static bool PlatformIsWindows {
            get { return CurrentPlatform == PlatformConsts.Platform.WINDOWS; }
        }

        public static bool PlatformIsBlackberry {
            get { return CurrentPlatform == PlatformConsts.Platform.BLACKBERRY; }
        }

        public static bool PlatformIsMac {
            get { return CurrentPlatform == PlatformConsts.Platform.MAC; }
        }

        public static bool PlatformIsLinux {
            get { return CurrentPlatform == PlatformConsts.Platform.LINUX; }
        }

        /// <summary>
        /// Convenience method to query whether the application is running on a mobile platform.
        /// </summary>
        public static bool PlatformIsMobile {
            // Each check calls CurrentPlatform again, which asks the detector up to four times. A
            // detector that reports ANDROID gives true here and false for PlatformIsDesktop.
            get { return PlatformIsIOS || PlatformIsAndroid || PlatformIsWindowsPhone || PlatformIsBlackberry; }
        }

        /// <summary>
        /// Convenience method to query whether the application is running on a desktop platform.
        /// </summary>
        public static bool PlatformIsDesktop {
            // WINDOWS_PHONE counts as mobile, not desktop. A platform in neither set, such as
            // UNKNOWN, makes both properties false.
            get { return PlatformIsWindows || PlatformIsMac || PlatformIsLinux; }
        }

    }
}
