using System;

using ValleRia.Core;
using ValleRia.PersistentStorage;
using ValleRia.Events;
using ValleRia.Application.AppStateChange;
using ValleRia.Application.AppStateChange.Events;
using ValleRia.Utils.Date;
using ValleRia.Logging;


namespace ValleRia.Application
{
	/// <summary>
	/// Provides information on the current app.
	/// </summary>
    public class AppHelper : IEventReceiver, ISessionIDProvider, IVersionProvider, IHistoricalVersionProvider, IAppDurationProvider
    {
        public const string kSave_osSessionID =				"sw_osSessionID";
		public const string kSave_sessionID =				"sw_sessionID";
		
		public const string kSave_firstVersion =			"sw_firstVersion";
		public const string kSave_currentVersion =			"sw_currentVersion";
		public const string kSave_lastVersion =				"sw_lastVersion";

		public const string kSave_lastLaunchDate =			"sw_lastLaunchDate";
		public const string kSave_lastSessionUniqueID =		"sw_sessionUniqueID";
		public const string kSave_firstLaunchDate = 		"sw_firstLaunchDate";
		public const string kSave_appRuntime =				"sw_appRuntime";
		
		// private members
		private AppHelperConfig m_config;					// contains the application identifier and name
		private IVersionProvider m_versionProvider;

		private int m_osSessionID = 0;						// amount of time a user launched the app during his OS session
		private int m_sessionID = 0;						// amount of time a user launched the app in total (with multiple OS sessions in mind) - a session can be resumed if !IsSessionExpired
		private TimeSpan m_sessionSuspensionTimeout;		// amount of time the app should be suspended for a new session to be considered newly started and not resumed anymore
		private string m_sessionUniqueID;					// a unique id for this session, used to help logging and online data analysis
		private DateTime m_firstLaunchDate;					// here the current user first launched the app
		private DateTime m_lastLaunchDate;					// here the user has last launched the app

		private DateTime m_currentSessionLaunchDate;		// here the current user is launching the app
		private DateTime m_tempLastOpenDate;				// internal use - when an app enters the foreground this is set to now
		private DateTime m_tempLastSuspendedDate;			// internal use - when an app enters the background this is set to now
		private TimeSpan m_timeInSuspension;				// the total amount of time the app has spent suspended since it was launched

		private string m_version;							// stores the version of this app
		private string m_lastVersion;						// the data related to the last time a user ran the game (might be the same as current version)
		private string m_firstVersion;						// holds the application version for the first session (when session id == 0)
		private bool m_stateHasLoaded;						// since the central persistent storage get and set events are deferred, make sure we don't load the state twice

        public AppHelper(string _applicationID, string _applicationName, devMode _devMode)
        {
			bool devModeOn = _devMode == devMode.AppModeDev ? true : false;
			m_config = new AppHelperConfig(_applicationID, _applicationName, devModeOn);
			
			SetVersionProvider(new ConstVersionProvider());
			
			m_firstVersion = m_lastVersion = string.Empty;
			m_sessionUniqueID = Guid.NewGuid().ToString().ToUpper();
			m_sessionSuspensionTimeout = new TimeSpan(0, 30, 0);	// 30 minutes
			
			m_currentSessionLaunchDate = DateTime.Now;
			m_timeInSuspension = TimeSpan.Zero;
        }
		
		// could be used by iOS apps for example
		public void SetAppStateChangeHelper(AbstractAppStateChangeHelper _helper)
		{
			if (_helper != null)
			{
				_helper.AddListener(this);
			}
		}
		
		/// <summary>
		/// Defines the strategy the app helper will use in order to retrieve the version of the app.
		/// </summary>
		public void SetVersionProvider(IVersionProvider _versionProvider)
		{
			if (_versionProvider == null)
			{
				throw new ArgumentNullException("versionProvider", "The given version provider instance cannot be null.");
			}
			
			m_versionProvider = _versionProvider;
			m_version = m_versionProvider.GetBundleVersion();
		}

		public string AppID
		{
			get { return m_config.AppID; }
		}
		
		public string AppName
		{
			get { return m_config.AppName; }
		}
		
		public string Version
		{
			get { return m_version; }
		}

		public string LastVersion
		{
			get { return m_lastVersion; }
		}

		public string FirstVersion
		{
			get { return m_firstVersion; }
		}
		
		public bool DeveloperMode
		{
			get { return m_config.IsDeveloperMode(); }
		}
		
		public string SessionUniqueID
		{
			get { return m_sessionUniqueID; }
		}
		
		/// <summary>
		/// Gets the previous app session unique ID.
		/// </summary>
		/// <value>
		/// The last session unique ID.
		/// </value>
		public string LastSessionUniqueID
		{
			get { return SW.Storage.Get<string>(kSave_lastSessionUniqueID, string.Empty); }
		}
		
		/// <summary>
		/// Indicates whether this app is currently running on a simulator (in mobile platforms)
		/// </summary>
		/// <returns>if set to <c>true</c> then the app is running on a simulator.</returns>
		/// <see cref="IAppHelper" />
		public bool IsRunningOnSimulator()
		{
			#if UNITY_EDITOR
				return true;
			#else
				return false;
			#endif
		}
	
		
		/// <summary>
		/// Indicates whether the app is running for the first time
		/// </summary>
		/// <returns>if set to <c>true</c> this is the app's first run.</returns>
		/// <see cref="IAppHelper" />
		public bool IsFirstRun()
		{
			return m_sessionID == 1;
		}

		public int SessionID
		{
			get { return m_sessionID; }
		}

		/// <summary>
		/// Indicates the current user's session ID - which indicates the amount of time this app was launched and not
		/// backgrounded and foregrounded after a timeout has elapsed.
		/// </summary>
		/// <returns>the current session id</returns>
		/// <see cref="IAppHelper" />
		public int GetSessionID()
		{
			return SessionID;
		}

		/// <summary>
		/// Gets a string describing the version of this particular application (eg. 1.0.1)
		/// </summary>
		/// <returns>the app version number or the default value if not supported on the current platform</returns>
		/// <see cref="IAppHelper" />
		public string GetBundleVersion()
		{
			return m_versionProvider.GetBundleVersion();
		}
		
		/// <summary>
		/// Gets the total time the app has been running, over all sessions.
		/// </summary>
		/// <returns>the stored cumulative run time plus the duration of the current session</returns>
		/// <see cref="IAppHelper" />
		public TimeSpan GetAppDurationCumulative()
		{
			return TimeSpan.FromSeconds(SW.Storage.Get<long>(kSave_appRuntime, 0L)) + GetAppDurationInSession();
		}
		
		/// <summary>
		/// Gets the app duration in a session.
		/// </summary>
		/// <returns>the time passed since the app was last launched/foregrounded</returns>
		public TimeSpan GetAppDurationInSession()
		{
			return GetTimeSinceLastLaunch() - m_timeInSuspension;
		}
		
		/// <summary>
		/// Gets the time since last launch.
		/// </summary>
		/// <returns>a TimeSpan since from the last second the app was asked to re-open.</returns>
		public TimeSpan GetTimeSinceLastLaunch()
		{
			return DateTime.Now - m_currentSessionLaunchDate;
		}

		/// <summary>
		/// Indicates the amount of times this app was launched.
		/// </summary>
		/// <returns>the current OS session id</returns>
		/// <see cref="IAppHelper" />
		public int OSSessionID
		{
			get { return m_osSessionID; }
		}
		
		/// <summary>
		/// Gets the first time this app was launched.
		/// </summary>
		/// <value>The data indicating when this app was first launched</value>
		public DateTime FirstLaunchDate
		{
			get { return m_firstLaunchDate; }
		}
		
		/// <summary>
		/// Gets the last time this app was launched. (if the app was foregrounded and backgrounded multiple times this still what
		/// will be returned as it only applies for full launches)
		/// </summary>
		/// <value>The data indicating when this app was last launched</value>
		public DateTime LastLaunchDate
		{
			get { return m_lastLaunchDate; } }
		
		/// <summary>
		/// Reverts the session identifier since an app launch was "failed", otherwise future launches will increment the counter and create false data.
		/// </summary>
		public void RevertLastSessionIDsForFailedLaunch()
		{
			m_osSessionID--;
			m_sessionID--;
			
			SaveOSSessionID();
			SaveSessionID();
		}
		
		/// <summary>
		/// Sets the session suspension timeout.
		/// </summary>
		/// <param name="_timeout">the time the app must stay suspended for a new session to start.</param>
		public void SetSessionSuspensionTimeout(TimeSpan _timeout)
		{
			m_sessionSuspensionTimeout = _timeout;
		}
		
		public void SaveOSSessionID()
		{
			SW.Storage.Set(kSave_osSessionID, m_osSessionID);
		}
		
		public void SaveSessionID()
		{
			SW.Storage.Set(kSave_sessionID, m_sessionID);
		}
		
		public void SaveLastAttributes()
		{
			SW.Storage.Set(kSave_lastVersion, m_version);
			SW.Storage.Set(kSave_lastLaunchDate, DateUtils.GetUNIXTimestamp());
			SW.Storage.Set(kSave_lastSessionUniqueID, m_sessionUniqueID);
		}
		
		public void SaveState()
		{
			long unixTimestamp = DateUtils.GetUNIXTimestamp(m_firstLaunchDate);
			
			SW.Storage.Set(kSave_currentVersion, m_version);
			SW.Storage.Set(kSave_firstVersion, m_firstVersion);
			SW.Storage.Set(kSave_firstLaunchDate, unixTimestamp);
		}

		/// <summary>
		/// Loads the app state from disk. This information can then be used and retrieved by calling
		/// this object's methods.
		/// NOTE: This should not be called directly unless you specifically instanciate an instance of
		/// AppHelper. The framework will already load the state by default.
		/// </summary>
		public void LoadState()
		{
			// prevent unnecessary calls, the state is only loaded once
			if (m_stateHasLoaded)
			{
				return;
			}
			
			m_stateHasLoaded = true;

			// first version is variable - makes sure we are up to date regardless of the save file source (for example asset bundle update)
			m_firstVersion = SW.Storage.Get<string>(kSave_firstVersion, string.Empty);

			// if the first version has not been set, use this version as a first version
			if (m_firstVersion == string.Empty || m_firstVersion == null)
				m_firstVersion = m_version;

			m_lastVersion = SW.Storage.Get<string>(kSave_lastVersion, string.Empty);
			
			// session ids only goes up
			m_osSessionID = SW.Storage.Get<int>(kSave_osSessionID, 0);
			m_sessionID = SW.Storage.Get<int>(kSave_sessionID, 0);
			
			// the ids are incremented here as they will be incremented in this session
			m_osSessionID++;
			m_sessionID++;

			// extract first launch date
			long firstLaunchDate = SW.Storage.Get<long>(kSave_firstLaunchDate, 0L);
			
			if (firstLaunchDate == 0)
			{
				m_firstLaunchDate = DateTime.Now;
			}
			else
			{
				m_firstLaunchDate = DateUtils.dateFromUNIXTimestamp(firstLaunchDate);
			}
			
			// extract last launch date
			long lastLaunchDate = SW.Storage.Get<long>(kSave_lastLaunchDate, 0L);
			
			if (lastLaunchDate == 0)
			{
				m_lastLaunchDate = DateTime.Now;
			}
			else
			{
				m_lastLaunchDate = DateUtils.dateFromUNIXTimestamp(lastLaunchDate);
			}
			
			SaveState();
			SaveLastAttributes();
			SaveOSSessionID();
			SaveSessionID();
		}
		
		/// <summary>
		/// Reloads the past data.
		/// </summary>
		public void ReloadPastData()
		{
			m_firstVersion = SW.Storage.Get<string>(kSave_firstVersion, string.Empty);
			long firstLaunchDate = SW.Storage.Get<long>(kSave_firstLaunchDate, 0L);
			
			m_firstLaunchDate = DateUtils.dateFromUNIXTimestamp(firstLaunchDate);
		}
		
		public void HandleAppWillEnterBackground()
		{
			UpdateSessionDuration();
			
			m_tempLastSuspendedDate = DateTime.Now;
		}
		
		public void HandleAppDidEnterForeground()
		{
			m_tempLastOpenDate = DateTime.Now;
			
			// when the app first launches the tempLastSessionDate is still at default(DateTime), we need to ignore this state and hence this check
			if (m_tempLastSuspendedDate != default(DateTime))
			{
				TimeSpan diff = DateTime.Now - m_tempLastSuspendedDate;
				
				// increment suspended time tracker regardless of the session suspension timeout - we'll need this track time passed since app start
				m_timeInSuspension += diff;
				
				// this piece of data set means the app has been suspended for too long
				// thus we won't use it anymore as an indicator of the last time we know
				// the app has entered the background and changed for another app
				if (diff > m_sessionSuspensionTimeout)
				{
					// This is a new session
					m_sessionID++;
					SaveSessionID();
				}
			}
		}
		
		public void HandleAppWillTerminate()
		{
			UpdateSessionDuration();
		}
		
		public void UpdateSessionDuration()
		{		
			TimeSpan sessionDuration = DateTime.Now - m_tempLastOpenDate;
			long unitySessionDurationCumulative = SW.Storage.Get<long>(kSave_appRuntime, 0L);
			
			if(!Object.Equals(m_tempLastOpenDate, default(DateTime)))
			{
				unitySessionDurationCumulative += (int) sessionDuration.TotalSeconds;
			}
			
			SW.Storage.Set(kSave_appRuntime, unitySessionDurationCumulative);
		}
		
        public void notify(Event _event) 
        {
			if (_event.type == "AppStateChange")
			{
				AppStateUpdate update = (AppStateUpdate) _event;

				switch (update.Status)
	            {
	            	case AppStateChangeStatus.WillTerminate:
						HandleAppWillTerminate();
					break;
					
					case AppStateChangeStatus.DidEnterForeground:
						HandleAppDidEnterForeground();
					break;
					
					case AppStateChangeStatus.WillEnterBackground:
						HandleAppWillEnterBackground();
					break;
					
					// unused
					case AppStateChangeStatus.WillEnterForeground:
					case AppStateChangeStatus.DidEnterBackground:
					break;
				}
			}
        }

		/// <summary>
		/// A container for app helper data.
		/// </summary>
		private class AppHelperConfig
		{
			private string m_appID;
			private string m_appName;
			private bool m_developerMode;

			public AppHelperConfig (string _appID, string _appName, bool _developerMode)
			{
				m_appID = _appID;
				m_appName = _appName;
				m_developerMode = _developerMode;
			}

			public bool IsDeveloperMode()
			{
				return m_developerMode;
			}

			public string AppID
			{
				get { return m_appID; }
			}
			
			public string AppName
			{
				get { return m_appName; }
			}
		}
    }
}
