/*
 * Prepares a separate Luminus session for migrations. The constructor wipes and recreates a
 * working directory under the app's persistent data path and builds a config pointing there. The
 * Luminus property sets the shared Luminus instance up with that config the first time it is
 * accessed. notify tracks the last server error and clears it whenever a command starts. Login,
 * Transaction and RequestDeviceID all go through that property, so the first of them triggers
 * setup.
 */
using System;
using System.Collections.Generic;
using Brimenex.Commands;
using Brimenex.Core;
using Brimenex.Core.Config;
using Brimenex.ConnectionMode;
using Brimenex.Events;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.StlAbstraction;
using Path = System.IO.Path;
using Application = UnityEngine.Application;

namespace ZENLALIA.Migration
{
	public class MigrationLuminusHelper : IEventReceiver
	{
		// Members

		private string m_path;

		private ZENLALIAConfig m_config;

		private bool m_luminusHasBeenSetUp;

		// Callbacks

		public Action<ServerError> OnError;

		// Members

		private ServerError m_lastError;

		// Life cycle

		public MigrationLuminusHelper() : this("migration")
		{
		}

		public MigrationLuminusHelper(string _directoryName)
		{
			// The directory must exist before the config is built, because the config is given
			// m_path.
			CreateMigrationDirectory(_directoryName);
			CreateLuminusConfiguration();

			// Setup is deferred until the Luminus property is first read. The flag is per helper,
			// so a second helper instance calls Setup again on the same singleton.
			m_luminusHasBeenSetUp = false;
		}

		// Properties

		public string Path
		{
			get { return m_path; }
		}

		public ZENLALIAConfig Config
		{
			get { return m_config; }
		}

		public Luminus Luminus
		{
			get
			{
				// The helper subscribes itself here, which is what makes notify see ServerError
				// and CommandExecution events.
				if(!m_luminusHasBeenSetUp)
				{
					Luminus.Instance.Setup(Config);
					Luminus.Instance.AddListener(this);
					m_luminusHasBeenSetUp = true;
				}
				return Luminus.Instance;
			}
		}

		public void CleanUp()
		{
			// The directory is deleted recursively, removing everything the session wrote under
			// Path.
			Luminus.Reset();
			Directory.Delete(Path, true);
		}

		public string UserTokenOrLastUsed
		{
			// Reading this goes through the Luminus property, so it sets Luminus up if nothing
			// else has yet.
			get { return Luminus.UserTokenOrLastUsed;}
		}

		// This just a convenience to clearly show what we are listening for
		public List<string> ExposedEvents
		{
			get
			{
				return new List<string>
				{
					"UserStateChange",
					"TransactionComplete",
					"FileListReceived",
					"ServerError",
					"CommandExecution",
					"UploadProgress",
					"DeviceIDRetrieved"
				};
			}
		}

		public bool HaveError
		{
			// True only for a ServerError received since the most recent command started, because
			// notify clears the error on each CommandExecution Started.
			get { return m_lastError != null; }
		}

		public ServerError LastError
		{
			get { return m_lastError; }
		}

		// Methods

		public void Login()
		{
			Luminus.Login();
		}

		/// <summary>
		/// Every overload funnels here. A missing resource list or parameter map is replaced with
		/// an empty one, never null.
		/// </summary>
		public void Transaction(string _rule, List<string> _resources, Dictionary<string, string> _parameters)
		{
			Luminus.ExecuteCommand(new BasicCommand("execute_transaction",
				new TransactionParams(_rule, _resources, _parameters)));
		}

		public void Transaction(string _rule, Dictionary<string, string> _parameters)
		{
			Transaction(_rule, new List<string>(), _parameters);
		}

		public void Transaction(string _rule, List<string> _resources)
		{
			Transaction(_rule,  _resources, new Dictionary<string, string>());
		}

		public void Transaction(string _rule)
		{
			Transaction(_rule,  new List<string>(), new Dictionary<string, string>());
		}

		public void RequestDeviceID(string _userToken)
		{
			Luminus.ExecuteCommand(new BasicCommand("retrieve_device_id",
				new DeviceRetrievalParams(_userToken, SW.CurrentPlatformName)));
		}

		// Private

		private void CreateMigrationDirectory(string _directoryName)
		{
			// Any existing directory with this name is deleted first, so each helper starts from
			// an empty folder.
			m_path = System.IO.Path.Combine(Application.persistentDataPath, _directoryName);
			if(Directory.Exists(m_path)) 
			{
				Directory.Delete(m_path, true);
			}
			Directory.CreateDirectory(m_path);
		}

		private void CreateLuminusConfiguration()
		{
			m_config = ZENLALIAConfig.GetStandardConfig(Path);

			// NOTE: Any events Luminus sends need to be here!
			m_config.Add(new RelayDecisionMakerRecipe(ExposedEvents));

			// HTTP requests go to the configured server URL with a 60-second timeout.
			m_config.Add(new HttpRequestFactoryRecipe(AppConfig.LUMINUS_SERVER_URL, TimeSpan.FromSeconds(60)));

			// The connection mode is fixed to Online, with the default connection mode checkers.
			m_config.Add(new ConnectionModeRecipe(AbstractConnectionMode.Mode.Online, DefaultConfig.DefaultConnectionModeCheckers));
		}

		// IEventReceiver

		public void notify(Event _ev)
		{
			switch(_ev.type)
			{
				case "CommandExecution":
					CommandExecution cev = _ev as CommandExecution;
					// Clearing at command start keeps LastError scoped to the current command. For
					// example, an error from a previous transaction is dropped when the next one
					// begins.
					if(cev.CommandStatus == CommandExecution.Status.Started)
					{
						m_lastError = null;
					}
					break;

				case "ServerError":
					// The error is stored before OnError runs, so a handler reading LastError or
					// HaveError already sees it.
					m_lastError = (_ev as ServerError);

					if(OnError != null) 
					{
						OnError(m_lastError);
					}
					break;

				default:
					break;
			}
		}

		public void OnCommandFinishedExecution(EventReceiverCallback<CommandExecution> _callback)
		{
			// The callback fires once, on the first Finished command of any kind seen after this
			// call, not on one specific command.
			EventReceiver<CommandExecution>.ListenOnce(
				Luminus,
				_callback,
				(_ev) =>
				{
					// If the execution event is not null and the command has finished
					// execution, return true
					return (_ev != null && _ev.CommandStatus == CommandExecution.Status.Finished);
				}
			);
		}
	}
}
