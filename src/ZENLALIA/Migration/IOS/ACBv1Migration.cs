/*
 * Moves legacy iOS data to the server in steps that can resume across launches. Run picks a state
 * from three checks: the finished key, the database file on disk, and the stored upload
 * identifier. From FirstLaunch the chain is login, upload of the database, then the server
 * transaction; from DatabaseUploaded it is login and the transaction only. Each step is
 * asynchronous: it registers listeners and hands the helper to a success or error callback. Errors
 * go through Abort. Success goes through Successful, which applies the legacy settings locally and
 * writes the finished key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZENLALIA;
using Brimenex.Commands;
using Brimenex.Events;
using Brimenex.GameMetrics;
using ValleRia;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.PersistentStorage;
using ValleRia.StlAbstraction;
using ValleRia.Utils.Date;

namespace ZENLALIA.Migration.IOS
{
	public class ACBv1Migration : AbstractMigration
	{

		/// <summary>
		/// Resume points returned by DetermineMigrationState and dispatched by Run.
		/// </summary>
		private enum State
		{
			FirstLaunch,
			DatabaseUploaded,
			Completed
		}

		private string m_databasePath;
		private IPersistentStorage m_persistentStorage;
		/// <summary>
		/// Cache filled on first use by LegacyData, so the legacy storage is read at most once per
		/// instance.
		/// </summary>
		private StoredData m_storedData;

		/// <summary>
		/// Holds the file identifier the server returns after upload; its presence without the
		/// database file means the upload already happened.
		/// </summary>
		private const string UploadedDatabaseKey = "migration_ios_uploaded_database";
		private const string MigrationRule = "ios_migration";
		private const double TransactionPercentage = 0.25;


		#region Analytics
		private const string GenericStep_Login = "login";
		private const string Step_UploadDB = "upload_database";
		private const string Step_MigrateDB = "migrate_database";
		private const string Step_MigrateLocalStorage= "migrate_local_storage";
		#endregion

		public ACBv1Migration(string _databasePath)
			: this(_databasePath, SW.Storage)
		{
		}
		
		/// <summary>
		/// Defaults the database to "stats.db" under the app's persistent data path.
		/// </summary>
		public ACBv1Migration(IPersistentStorage _storage)
			: this(Path.Combine(UnityEngine.Application.persistentDataPath, "stats.db"), _storage)
		{
		}

		public ACBv1Migration()
			: this(Path.Combine(UnityEngine.Application.persistentDataPath, "stats.db"), SW.Storage)
		{
		}

		/// <summary>
		/// Every other constructor ends here; the flags start cleared until a callback or Completed
		/// sets them.
		/// </summary>
		public ACBv1Migration(string _databasePath, IPersistentStorage _storage)
		{
			m_databasePath = _databasePath;
			m_persistentStorage = _storage;

			Finished = false;
			Success = false;
			Progress = 0.0;
		}


		#region IMigration implementation

		public override string Name
		{
			get
			{
				return "iOS_fromObjC";
			}
		}

		public override MigrationLoginPolicy LoginPolicy
		{
			get
			{
				return MigrationLoginPolicy.ManualLogin;
			}
		}


		public override void Run()
		{
			switch (DetermineMigrationState())
			{
				case State.FirstLaunch:
					LogInfo("Migration starting from the beginning.");
					FirstLaunch();
					break;
				case State.DatabaseUploaded:
					LogInfo("Migration continuing after database uploaded.");
					DatabaseUploaded();
					break;
				case State.Completed:
					LogInfo("Migration has nothing more to do.");
					Completed();
					break;
			}
		}
		#endregion



		#region State processing

		/// <summary>
		/// Order matters: the finished key wins over everything. For example, with the key absent,
		/// stats.db still on disk and an upload identifier stored, the file check returns
		/// FirstLaunch before the identifier is ever looked at.
		/// </summary>
		private State DetermineMigrationState()
		{
			if (m_persistentStorage.Exists(FinishedMigrationKey))
			{
				// We might be at this point if another migration that depends on
				// the same data has just completed, e.g. the ios_migration_to_converged has just
				// finished, but the iOS_fromObjC has not run yet.
				return State.Completed;
			}

			if (ValleRia.StlAbstraction.File.Exists(m_databasePath))
			{
				return State.FirstLaunch;
			}
			else if (m_persistentStorage.Exists(UploadedDatabaseKey))
			{
				return State.DatabaseUploaded;
			}
			else
			{
				// database not present and nothing has been uploaded, that means 
				// we uploaded the database (a long time ago). So all left is
				// to do the migration regarding what the server sent us.
				return State.Completed;
			}
		}


		// During FirstLaunch we should retrieve this data
		private StoredData LegacyData
		{
			// Reads through the same storage this migration writes to, using the factory's addon
			// provider, and keeps the result in m_storedData.
			get
			{
				if (m_storedData == null)
				{
					var provider = new AddonDataProviderFactory().DataProvider;

					var reader = new StoredDataReader(m_persistentStorage, provider);
					m_storedData = reader.ReadAll();
				}

				return m_storedData;
			}
		}

		private void FirstLaunch()
		{
			// The success callback is built once and passed down to the last step of the chain.
			var success = Successful();

			// Each step's error callback gets its own context string, so the dispatched error
			// names the step that failed.
			Login(new MigrationLuminusHelper(),
				(helper1) =>
					FileUpload(helper1, (helper2) =>
						MigrateTransaction(helper2, success, Abort("Transaction failed"))
						, Abort("File upload failed")),
				Abort("Login failed"));
		}

		private void DatabaseUploaded()
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_MigrateDB);

			var success = Successful();

			Login(new MigrationLuminusHelper(),
				(helper) => MigrateTransaction(helper, success, Abort("Transaction failed")),
				Abort("Login failed"));
		}

		/// <summary>
		/// No server work happens here; ShouldSynchronize is still set, as in Successful.
		/// </summary>
		private void Completed()
		{
			Finished = true;
			Success = true;
			ShouldSynchronize = true;
			DispatchCompleteEvent();
		}
		#endregion

		#region Migration steps

		/// <summary>
		/// A login with no helper error still counts as failed when the user token is an empty
		/// string.
		/// </summary>
		private void Login(MigrationLuminusHelper _helper, Action<MigrationLuminusHelper> _success, Action<MigrationLuminusHelper> _error)
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, GenericStep_Login);

			LogInfo("Initiating migration login");
			_helper.Login();
			_helper.OnCommandFinishedExecution((_ev) =>
				{
					LogInfo("Migration login finished, error:" + (_helper.HaveError || (_helper.Luminus.UserToken == string.Empty)));
					if (_helper.HaveError || (_helper.Luminus.UserToken == string.Empty))
					{
						_error(_helper);
					}
					else
					{
						_success(_helper);
					}
				});
		}

		/// <summary>
		/// Sends an upload_file command that maps "stats.db" to the database path, then waits on
		/// three listeners. The file-list listener stores the first returned identifier and moves
		/// the database to DatabaseBackupPath, which makes the next DetermineMigrationState skip
		/// the upload. The command listener reports the outcome.
		/// </summary>
		private void FileUpload(MigrationLuminusHelper _helper, Action<MigrationLuminusHelper> _success, Action<MigrationLuminusHelper> _error)
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_UploadDB);

			LogInfo("Initiating migration file upload");
			_helper.Luminus.ExecuteCommand(new BasicCommand("upload_file",
				new UploadFileParams(
					new Dictionary<string, string> { { "stats.db", (m_databasePath) } })));

			// Declared before assignment so the lambda below can remove its own listener.
			EventReceiver<CommandExecution> commandExecReceiver = null;

			var fileListReceiver = new EventReceiver<FileListReceived>(_fileList =>
			{
				var uploadUUID = _fileList.Files.First();
				m_persistentStorage.Set(UploadedDatabaseKey, uploadUUID);

				var backupLocation = DatabaseBackupPath;
				ValleRia.StlAbstraction.Directory.CreateDirectory(Path.GetDirectoryName(backupLocation));
				ValleRia.StlAbstraction.File.Move(m_databasePath, DatabaseBackupPath);
			});

			// Scales upload progress into 0 to 0.75 of the migration's Progress.
			var uploadProgressReceiver = new EventReceiver<UploadProgress>(UploadProgress);
			_helper.Luminus.AddListener(fileListReceiver);
			_helper.Luminus.AddListener(uploadProgressReceiver);

			commandExecReceiver = new EventReceiver<CommandExecution>(_command =>
				{
					// Command executions for other command types, and upload_file executions that
					// have not finished, are ignored.
					if (!_command.Commands.Any(item => item.type == "upload_file"))
					{
						return;
					}

					if (_command.CommandStatus != CommandExecution.Status.Finished)
					{
						return;
					}

					LogInfo("FileUpload finished, errorExists:" + _helper.HaveError + ", keyExists: " + m_persistentStorage.Exists(UploadedDatabaseKey));
					_helper.Luminus.RemoveListener(fileListReceiver);
					_helper.Luminus.RemoveListener(uploadProgressReceiver);
					_helper.Luminus.RemoveListener(commandExecReceiver);

					// A missing identifier, for example when no file list arrived, counts as
					// failure even without a helper error.
					if (_helper.HaveError || !m_persistentStorage.Exists(UploadedDatabaseKey))
					{
						LogInfo("There was an error.");
						_error(_helper);
						return;
					}
					else
					{
						LogInfo("No error. Will call success()");
						_success(_helper);
					}
				});


			_helper.Luminus.AddListener(commandExecReceiver);
		}


		/// <summary>
		/// Sends the "ios_migration" rule with the legacy values. The TransactionComplete listener
		/// records the server's result, and the command-finished callback combines that result with
		/// the helper's error state.
		/// </summary>
		private void MigrateTransaction(MigrationLuminusHelper _helper, Action<MigrationLuminusHelper> _success, Action<MigrationLuminusHelper> _error)
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_MigrateDB);

			LogInfo("Initiating migration transaction");
			var migrationData = GetMigrationData();
			_helper.Transaction(MigrationRule, migrationData);

			// Starts false, so a transaction that never reports completion is treated as failed.
			var successfullTransaction = false;

			EventReceiver<TransactionComplete> receiver = null;
			receiver = new EventReceiver<TransactionComplete>(_complete =>
				{
					successfullTransaction = _complete.Results.Success;
				});
			
			_helper.Luminus.AddListener(receiver);

			_helper.OnCommandFinishedExecution(_commandExecution =>
				{
					LogInfo("Migrate transaction finished, error: " + _helper.HaveError + " successfullTransaction: " + successfullTransaction);

					_helper.Luminus.RemoveListener(receiver);

					var success = !_helper.HaveError && successfullTransaction;
					// The analytics event is sent for both outcomes and carries the same data that
					// was sent to the server.
					ZENLALIAAnalytics.instance.MigrationData(Name, success, migrationData);

					if (_helper.HaveError || !successfullTransaction)
					{
						LogInfo("There was an error");
						_error(_helper);
					}
					else
					{
						LogInfo("No error. Will call success()");
						_success(_helper);
					}
				});
		}

		#endregion

		/// <summary>
		/// Builds a failure callback. The error type is UnexpectedState when the helper holds no
		/// error, such as an empty token or a missing upload identifier. It is NoConnection or
		/// ServerError when the helper holds an error, depending on the last response status. The
		/// callback then marks the migration finished and unsuccessful.
		/// </summary>
		private Action<MigrationLuminusHelper> Abort(string _context)
		{
			return _helper =>
			{
				var type = MigrationError.Type.UnexpectedState;
				if (_helper.HaveError)
				{
					if (_helper.LastError.ServerResponse.Status == Brimenex.Servercomm.ServerResponseStatus.NO_CONNECTION)
					{
						// no connection
						type = MigrationError.Type.NoConnection;
					}
					else
					{
						// luminus error
						type = MigrationError.Type.ServerError;
					}
				}
				DispatchErrorEvent(type, _context);
				_helper.CleanUp();
				Finished = true;
				Success = false;
				ZENLALIAAnalytics.instance.MigrationError(Name, _helper.LastError.ServerResponse.Status.ToString());
				DispatchCompleteEvent();
			};
		}

		/// <summary>
		/// Builds the success callback. It clears the upload identifier, applies the legacy
		/// settings locally, and writes the finished key, which makes later runs resolve to
		/// State.Completed at the first check.
		/// </summary>
		private Action<MigrationLuminusHelper> Successful()
		{
			return _helper =>
			{
				_helper.CleanUp();
				m_persistentStorage.Remove(UploadedDatabaseKey);
				ShouldSynchronize = true;
				Finished = true;
				Success = true;
				
				MigrateLocalStorage(LegacyData);

				// a.k.a we were successfully migrated.
				ZENLALIAAnalytics.instance.MigrationCompletedSuccessfully(Name);

				// iOS_fromObjC is used as flag both for ios_migration_to_converged and 
				// migration_from_iOS to determine if they should run, because if this
				// migration has run then we surely don't need to move further from iOS. 
				m_persistentStorage.Set(FinishedMigrationKey, 1);

				DispatchCompleteEvent();
			};
		}

		/// <summary>
		/// For example, an upload at 0.5 gives a Progress of 0.375.
		/// </summary>
		private void UploadProgress(UploadProgress _progress)
		{
			Progress = _progress.Progress * 0.75;
		}

		/// <summary>
		/// Values come from LegacyData. db_uuid is an empty string when no upload identifier is
		/// stored.
		/// </summary>
		private Dictionary<string, string> GetMigrationData()
		{
			return new Dictionary<string, string>
			{
				{"tokens", LegacyData.SprocketTokens.ToString()},
				{"addons", string.Join(",", LegacyData.InstalledAddons.ToArray())},
				{"luminus_token", LegacyData.LuminusUserToken},
				// db uuid is use to cross-check if the server irrecovarably discarded the initial
				// migration attempt. This might happen if the client sends a MigrationTransaction
				// command but the server class LocalMigration farewells without writing or storing anything
				// (Usually this means server side the upload was faulty, e.g. corrupt because the
				// user was migrating but the app was force quit)
				{"db_uuid", m_persistentStorage.Get<string>(UploadedDatabaseKey, string.Empty)}
			};
		}

		/// <summary>
		/// Applies volumes and word language, and adds the legacy session counters onto the current
		/// ones: 130 legacy plus 4 current stores 134. First version and first launch date are
		/// overwritten. Any exception is logged and swallowed, so the migration still ends as
		/// successful.
		/// </summary>
		private void MigrateLocalStorage(StoredData _data)
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_MigrateLocalStorage);
			try
			{
				SoundManager.instance.SetMasterSFXvolTmp(_data.SoundVolume);
				SoundManager.instance.SetMasterBGvolTmp(_data.MusicVolume);
				SoundManager.instance.SaveNewVolumes();

				TextManager.SetCurrentWordsLang(_data.WordGamesLanguage);

				m_persistentStorage.Set("sw_osSessionID",
					_data.SessionID + m_persistentStorage.Get<int>("sw_osSessionID", 0));

				m_persistentStorage.Set("sw_sessionID",
					_data.SignificantSessionID + m_persistentStorage.Get<int>("sw_sessionID", 0));

				m_persistentStorage.Set("sw_firstVersion", _data.FirstVersion);
				m_persistentStorage.Set("sw_firstLaunchDate", _data.FirstLaunchDate.GetUNIXTimestamp());

				SW.AppHelper.ReloadPastData();
			}
			catch (Exception ex)
			{
				Logger.Error("There was an error while migrating the user's local storage. Skipping. Error=" + ex);
			}
		}


		private void LogInfo(string _msg)
		{
			// Wraps each message in bold tags and prefixes it with the migration name.
			Logger.Info("<b> Migration[" + Name + "] --> " + _msg + "</b>");
		}

		private string DatabaseBackupPath
		{
			get
			{
				// Places the backup next to the database: ".../stats.db" becomes ".../legdb".
				return Path.Combine(Path.GetDirectoryName(m_databasePath), "legdb");
			}
		}
		#region Finished related

		private string FinishedMigrationKey
		{
			get
			{
				// Evaluates to "migration_iOS_fromObjC_complete".
				return "migration_" + Name + "_complete";
			}
		}
		#endregion

		public override string ToString()
		{
			return string.Format("[Migration: Name={0}, ShouldSynchronize={1}, Finished={2}, Success={3}, Progress={4}]", Name, ShouldSynchronize, Finished, Success, Progress);
		}

	}
}
