/*
 * Moves a user's data from the legacy iOS app to the server and into current local storage, in
 * stages that can resume on a later run. Run picks the stage from what is on the device. A local
 * stats database means log in, upload it, then run the server transaction; a stored upload ID
 * alone means log in and run the transaction; neither means the migration is done. Each step is
 * chained by callbacks that fire when the helper's command finishes, and every failure goes to one
 * Abort handler. Finished, Success and ShouldSynchronize are set before MigrationEnded is
 * dispatched.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ZENLALIA;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.PersistentStorage;
using ValleRia.Utils;
using ValleRia.Utils.Date;
using UnityEngine;
using Brimenex.Core;
using Brimenex.Core.Config;
using Brimenex.Commands;
using Brimenex.Events;
using ValleRia.StlAbstraction;


namespace ZENLALIA.Migration.IOS
{
	public class Migration : IMigration
	{
		/// <summary>
		/// Storage key holding the server ID of the uploaded database; while it exists, the upload
		/// is done but the transaction is not.
		/// </summary>
		private const string UploadedDatabaseKey = "migration_ios_uploaded_database";
		private const string MigrationRule = "ios_migration";
		/// <summary>
		/// Share of overall progress reserved for the transaction; upload progress is scaled to
		/// fill only the rest.
		/// </summary>
		private const double TransactionPercentage = 0.1;

		private const string Step_UploadDB = "upload_database";
		private const string Step_MigrateDB = "migrate_database";
		private const string Step_MigrateLocalStorage = "migrate_local_storage";

		private string m_databasePath;
		private IPersistentStorage m_persistentStorage;
		private StoredData m_storedData;

		public Migration(string _databasePath) : this (_databasePath, SW.Storage) {}
		public Migration(IPersistentStorage _storage) : this (Path.Combine (UnityEngine.Application.persistentDataPath, "stats.db"), _storage) {}
		public Migration() : this (Path.Combine (UnityEngine.Application.persistentDataPath, "stats.db"), SW.Storage) {}
		
		public Migration(string _databasePath, IPersistentStorage _storage)
		{
			m_databasePath = _databasePath;
			m_persistentStorage = _storage;
			
			Finished = false;
			Success = false;
			Progress = 0;
		}

		public string Name
		{
			get { return "iOS_fromObjC"; }
		}

		public void Run(IEventDispatcher _eventDispatcher)
		{
			State state = DetermineMigrationState();
			switch (state)
			{
				case State.FirstLaunch:
					SW.Logger.Debug("Migration starting like first launch");
					FirstLaunch(_eventDispatcher);
					break;

				case State.DatabaseUploaded:
					SW.Logger.Debug("Migration starting with database uploaded");
					DatabaseUploaded(_eventDispatcher);
					break;

				case State.Completed:
					SW.Logger.Debug("Migration is completed");
					Completed(_eventDispatcher);
					break;

				// No default
			}
		}

		public bool ShouldSynchronize
		{
			get;
			protected set;
		}

		public bool Finished
		{
			get;
			protected set;
		}

		public bool Success
		{
			get;
			protected set;
		}

		public double Progress
		{
			get;
			protected set;
		}

		/// <summary>
		/// The order matters: a local database still on disk wins over a stored upload ID, because
		/// the file is deleted only after that ID is saved.
		/// </summary>
		private State DetermineMigrationState()
		{
			if (ValleRia.StlAbstraction.File.Exists(m_databasePath))
			{
				return State.FirstLaunch;
			}

			if (m_persistentStorage.Exists(UploadedDatabaseKey))
			{
				return State.DatabaseUploaded;
			}

			return State.Completed;
		}

		/// <summary>
		/// Legacy data is read from storage once and cached, so the transaction payload and the
		/// local storage migration see the same values.
		/// </summary>
		private StoredData LegacyData
		{
			get
			{
				if (m_storedData == null)
				{
					var addonDataProviderFactory = new AddonDataProviderFactory();
					var addonDataProvider = addonDataProviderFactory.DataProvider;

					var storedDataReader = new StoredDataReader(m_persistentStorage, addonDataProvider);
					m_storedData = storedDataReader.ReadAll();
				}

				return m_storedData;
			}
		}

		private void FirstLaunch(IEventDispatcher _eventDispatcher)
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_UploadDB);
			var abort = Abort(_eventDispatcher);
			var success = Successful(_eventDispatcher);

			// Each step is given the next one as its success callback: login, then upload, then
			// transaction, then success, all sharing one abort handler.
			Login(new MigrationLuminusHelper(), _helper1 => FileUpload(_helper1, _helper2 => MigrateTransaction(_helper2, success, abort), abort), abort);
		}

		private void DatabaseUploaded(IEventDispatcher _eventDispatcher)
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_MigrateDB);
			var abort = Abort(_eventDispatcher);
			var success = Successful(_eventDispatcher);

			// The database was uploaded on an earlier run, so only the login and the transaction
			// are repeated.
			Login(new MigrationLuminusHelper(), _helper => MigrateTransaction(_helper, success, abort), abort);
		}

		/// <summary>
		/// Nothing is left to migrate, so success is reported at once without any server call.
		/// </summary>
		private void Completed(IEventDispatcher _eventDispatcher)
		{
			Finished = true;
			Success = true;
			ShouldSynchronize = true;

			_eventDispatcher.DispatchEvent(new MigrationEnded (Success));
		}

		private void Login(MigrationLuminusHelper _helper, System.Action<MigrationLuminusHelper> _success, System.Action<MigrationLuminusHelper> _error)
		{
			SW.Logger.Debug("Initiating migration login", null);

			_helper.Login();
			_helper.OnCommandFinishedExecution(_ev =>
                {
                    SW.Logger.Debug("Migration login finished, error:" + (_helper.HaveError || _helper.Luminus.UserToken == string.Empty), null);
                    // Login counts as failed when the helper reports an error or the user token is
                    // empty.
                    if (_helper.HaveError || _helper.Luminus.UserToken == string.Empty)
                    {
                        _error(_helper);
                    }
                    else
                    {
                        _success(_helper);
                    }
                }
            );
		}

		private void FileUpload(MigrationLuminusHelper _helper, System.Action<MigrationLuminusHelper> _success, System.Action<MigrationLuminusHelper> _error)
		{
			SW.Logger.Debug("Initiating migration file upload", null);
			_helper.Luminus.ExecuteCommand(new BasicCommand("upload_file", new UploadFileParams(new Dictionary<string, string>(){{"stats.db", m_databasePath}})));

			EventReceiver<FileListReceived> fileListReceiver = null;
			// The first listed file ID is saved before the local database is deleted, so an
			// interrupted run starts again at the transaction stage.
			fileListReceiver = new EventReceiver<FileListReceived>(_fileList =>
				{
					var uuid = _fileList.Files.First();
					m_persistentStorage.Set(UploadedDatabaseKey, uuid);
					ValleRia.StlAbstraction.File.Delete(m_databasePath);
				}
			);

			EventReceiver<UploadProgress> uploadProgressReceiver = null;
			uploadProgressReceiver = new EventReceiver<UploadProgress>(UploadProgress);

			_helper.Luminus.AddListener(fileListReceiver);
			_helper.Luminus.AddListener(uploadProgressReceiver);

			// Listeners are removed before branching, so they are not left on the helper's Luminus
			// instance for later steps.
			_helper.OnCommandFinishedExecution(_commandExecution =>
				{
					SW.Logger.Debug("FileUpload finished, error:" + (_helper.HaveError || !m_persistentStorage.Exists(UploadedDatabaseKey)), null);
					_helper.Luminus.RemoveListener(fileListReceiver);
					_helper.Luminus.RemoveListener(uploadProgressReceiver);

					// The upload succeeds only if no error occurred and the file list listener
					// stored the upload ID.
					if (_helper.HaveError || !m_persistentStorage.Exists(UploadedDatabaseKey))
					{
						_error(_helper);
					}
					else
					{
						_success(_helper);
					}
				}
			);
		}

		private void MigrateTransaction(MigrationLuminusHelper _helper, System.Action<MigrationLuminusHelper> _success, System.Action<MigrationLuminusHelper> _error)
		{
			SW.Logger.Debug("Initiating migration transaction", null);


            // The payload holds the legacy tokens, the addons joined by commas, the legacy user
            // token and the upload ID, which is an empty string if missing.
            var migrationData = GetMigrationData();
            
            
			_helper.Transaction(MigrationRule, migrationData);

			bool successfullTransaction = false;

			EventReceiver<TransactionComplete> receiver = null;
			// The transaction result arrives as an event; its success flag is captured here and
			// checked once the command finishes.
			receiver = new EventReceiver<TransactionComplete>(_complete =>
				{
					successfullTransaction = _complete.Results.Success;
				}
			);
			_helper.Luminus.AddListener(receiver);

			_helper.OnCommandFinishedExecution(_commandExecution =>
				{
					SW.Logger.Debug("Migrate transaction finished, error: " + (_helper.HaveError || !successfullTransaction), null);

					_helper.Luminus.RemoveListener(receiver);

					var isSuccessful = !_helper.HaveError && successfullTransaction;
					ZENLALIAAnalytics.instance.MigrationData(Name, isSuccessful, migrationData);

					if (_helper.HaveError || !successfullTransaction)
					{
						_error(_helper);
					}
					else
					{
						_success(_helper);
					}
                }
			);
		}

		private System.Action<MigrationLuminusHelper> Abort(IEventDispatcher _eventDispatcher)
		{
			return _helper =>
				{
					// An abort without a helper error, such as an empty user token or a missing
					// upload ID, is reported as an unexpected state; helper errors are split into
					// no connection or any other server error.
					MigrationError.Type type = MigrationError.Type.UnexpectedState;
					if (_helper.HaveError)
					{
						if (_helper.LastError.ServerResponse.Status == Brimenex.Servercomm.ServerResponseStatus.NO_CONNECTION)
						{
							type = MigrationError.Type.NoConnection;
						}
						else
						{
							type = MigrationError.Type.ServerError;
						}
					}
					_eventDispatcher.DispatchEvent(new MigrationError(type));

					// Abort leaves the stored upload ID in place, so a later run can still resume
					// at the transaction stage.
					_helper.CleanUp();

					Finished = true;
					Success = false;
					ZENLALIAAnalytics.instance.MigrationError(Name);

					_eventDispatcher.DispatchEvent(new MigrationEnded(Success));
				};
		}

		private System.Action<MigrationLuminusHelper> Successful(IEventDispatcher _eventDispatcher)
		{
			return _helper =>
				{
					_helper.CleanUp();

					// Removing the upload ID lets the next run find the Completed state, since the
					// local database is already gone.
					m_persistentStorage.Remove(UploadedDatabaseKey);

					ShouldSynchronize = true;
					Finished = true;
					Success = true;

					// Migrate local storage data
					var data = LegacyData;
					// Local storage is migrated after the flags are set; its failures are handled
					// inside and do not change Success.
					MigrateLocalStorage(data);
					ZENLALIAAnalytics.instance.MigrationCompletedSuccessfully(Name);

					_eventDispatcher.DispatchEvent(new MigrationEnded (Success));
				}
            ;
		}

		private void UploadProgress(UploadProgress _progress)
		{
			// Upload progress fills at most 90% of the total: an upload at 0.5 gives 0.5 × 0.9 =
			// 0.45, and a finished upload at 1 gives 0.9.
			Progress = _progress.Progress * (1 - TransactionPercentage);
		}

		private Dictionary<string, string> GetMigrationData()
		{
			var data = new Dictionary<string, string>();

			data["tokens"] = LegacyData.SprocketTokens.ToString();
			data["addons"] = string.Join(",", LegacyData.InstalledAddons.ToArray());
			data["luminus_token"] = LegacyData.LuminusUserToken;
			string uuid = m_persistentStorage.Get(UploadedDatabaseKey, string.Empty);
			data["db_uuid"] = uuid;

			return data;
		}

		private void MigrateLocalStorage(StoredData _data)
		{
			ZENLALIAAnalytics.instance.MigrationStepStarted(Name, Step_MigrateLocalStorage);
			try
			{
				SoundManager.instance.SetMasterSFXvolTmp(_data.SoundVolume);
				SoundManager.instance.SetMasterBGvolTmp(_data.MusicVolume);
				SoundManager.instance.SaveNewVolumes();

				TextManager.SetCurrentWordsLang(_data.WordGamesLanguage);

				// Session counters are added to the stored values rather than replacing them: 5
				// legacy sessions plus 2 stored gives 7.
				m_persistentStorage.Set("sw_osSessionID", _data.SessionID + m_persistentStorage.Get("sw_osSessionID", 0));
				m_persistentStorage.Set("sw_sessionID", _data.SignificantSessionID + m_persistentStorage.Get("sw_sessionID", 0));
				// The first version and the first launch date, stored as a Unix timestamp, are
				// overwritten with the legacy values.
				m_persistentStorage.Set("sw_firstVersion", _data.FirstVersion);
				m_persistentStorage.Set("sw_firstLaunchDate", DateUtils.GetUNIXTimestamp(_data.FirstLaunchDate));

			}
			catch (Exception)
			{
				// Any error here is only logged, so the migration still ends as successful and
				// MigrationEnded is still dispatched.
				SW.Logger.Error("There was an error while migrating the user's local storage. Moving on.", null);
			}
		}

        /// <summary>
        /// The stages a migration passes through across runs, in order.
        /// </summary>
        enum State
        {
            FirstLaunch,
            DatabaseUploaded,
            Completed
        }
	}
}
