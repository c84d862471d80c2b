/*
 * Asks the server for the device ID tied to the user's token and stores it in the injected
 * per-device storage, together with a flag that stops the migration from applying again. Run
 * creates a fresh helper, registers a command-finished handler and a one-shot DeviceIDRetrieved
 * listener on it, then sends the request. On success the ID is copied, the helper is cleaned up
 * and success is reported; both error paths go through the action built by Abort. The token sent
 * is the helper's user token or, when that is empty, the one kept in a separate file-based token
 * store.
 */
using System;
using Brimenex.GameMetrics;
using Brimenex.Servercomm;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;

namespace ZENLALIA.Migration
{
    public class LegacyDeviceIDProviderMigration : AbstractMigration
    {
        /// <summary>
        /// Storage key for the flag. A stored 1 means a device ID has already been saved.
        /// </summary>
        private const string kDeviceRetrievedFlag = "device_id_retrieved";

        private ValleRia.PersistentStorage.IPersistentStorage m_storage;
        private Brimenex.Core.IUserTokenProvider m_tokenProvider;
 

        public LegacyDeviceIDProviderMigration(ValleRia.PersistentStorage.IPersistentStorage _storage)
        {
            // Reads lum_last_user_token from a multi-file storage under the app's persistent data
            // path. It is used only as the fallback in GetLastUsedToken.
            m_tokenProvider = new Brimenex.Core.StorageTokenProvider(
                  new ValleRia.PersistentStorage.MultiFileBasedPersistentStorage(
                       ValleRia.IO.PathUtils.Combine(
                             Brimenex.Core.Paths.GetPersistentStoragePath(UnityEngine.Application.persistentDataPath)
                         )
                    )
                , "lum_last_user_token"
            );
            
            m_storage = _storage;
            
            Finished = false;
            Success = false;
            Progress = 0;
        }

        // Consider the "last known token" to be the current one if the user HAS a token; the active one 
        // that exists in the storage otherwise
        
        public IMigrationActiveChecker GetChecker()
        {
            // All four conditions must hold. The device must be on the platform chosen for this
            // migration, and the system device ID must not be allowed. The first installed version
            // must be below 2.4.0, with 2.4.0 itself excluded. No earlier retrieval may be
            // recorded in storage. The named predicates make the AND checker's log show which
            // condition blocked.
            return new ANDMigrationChecker(
                  new PlatformMigrationChecker( ZENLALIALumHelper.PlatformForDeviceIDMigration ), 
                new PredicateBasedMigrationChecker( () => ! ZENLALIALumHelper.SystemDeviceIDIsAllowed , "!SystemDeviceIDIsAllowed" ), 
                FirstVersionBasedMigrationChecker.WithMaximumVersion( "2.4.0" , VersionLimitPolicy.NotInclusive ) , 
                new PredicateBasedMigrationChecker( () => ! DeviceIDRetrievedOnce , "!DeviceIDRetrievedOnce" )
            );
        }
 
        public override void Run()
        {
            // Abort() is called here only to build the error action. That action runs later, if an
            // error path is taken.
            RequestDeviceID(
                  new MigrationLuminusHelper ( "legacy_device_migration" )
                ,
                ( MigrationLuminusHelper _helper , string _udid ) =>
                    {
                        CopyDeviceIDToStorage( _udid );
                        _helper.CleanUp();
                        HandleSuccess();
                    }
                , Abort()
            );
             
        }
        
        private void RequestDeviceID ( MigrationLuminusHelper _helper , Action<MigrationLuminusHelper , string> _success , Action<MigrationLuminusHelper , string> _error )
        {
            Logger.Info("RequestDeviceID _helper="+_helper);
            // After any command finishes, a helper error sends "Server-related error" to the error
            // action. This is separate from the DeviceIDRetrieved outcome below.
            _helper.OnCommandFinishedExecution ( 
                ( Brimenex.Events.CommandExecution _ev ) =>
                    {
                        if ( _helper.HaveError )
                        {
                            _error( _helper , "Server-related error" );
                        }
                    }
            );
            
            EventReceiver<Brimenex.Events.DeviceIDRetrieved>.ListenOnce( _helper.Luminus , 
                    ( Brimenex.Events.DeviceIDRetrieved _ev ) =>
                    {
                        Logger.Info("DeviceIDRetrieved retrieved: "+_ev);
                        
                        // A null or empty UDID counts as failure. Because the helper then has no
                        // error, Abort maps it to UnexpectedState.
                        var hasUDID = ! string.IsNullOrEmpty( _ev.DeviceUDID );
                        if ( hasUDID )
                        {
                            _success( _helper , _ev.DeviceUDID );
                        }
                        else
                        {
                            Logger.Error("No revice ID was returned. Will now call _error() with _helper="+_helper);
                            _error( _helper , "No revice ID was returned" );
                        }
                    }
            );
            
            // The request is sent last, after both handlers are in place, so a response cannot
            // arrive before anything is listening.
            _helper.RequestDeviceID(GetLastUsedToken(_helper.UserTokenOrLastUsed));
        }

        /// <summary>
        /// Builds the shared error action. It maps the helper's last error to NoConnection when the
        /// server response status is NO_CONNECTION, to ServerError for any other helper error, and
        /// to UnexpectedState when the helper reports no error.
        /// </summary>
        private Action<MigrationLuminusHelper , string> Abort()
        {
            return ( MigrationLuminusHelper _helper , string _context ) =>
                {
                    Logger.Info("Abort _helper="+_helper);
                    Logger.Info("_helper.HaveError="+_helper.HaveError);
                    
                    var error = MigrationError.Type.UnexpectedState;
                    if ( _helper.HaveError )
                    {
                        if ( _helper.LastError.ServerResponse.Status == ServerResponseStatus.NO_CONNECTION )
                        {
                            error = MigrationError.Type.NoConnection;
                        }
                        else
                        {
                            error = MigrationError.Type.ServerError;
                        }
                    }
                    
                    Logger.Info("Will now inform about the error");
                    DispatchErrorEvent( error , _context );
                    
                    Logger.Info("Will now call _helper.CleanUp()");
                    _helper.CleanUp();
                    
                    // Sets the flags directly rather than through HandleFailure, so Progress is
                    // not reset and ShouldSynchronize keeps its current value.
                    Finished = true;
                    Success  = false;
                    
                    Logger.Info("_helper.LastError="+_helper.LastError);
                    // Analytics get an error only when the helper holds a last error, so the
                    // empty-UDID case sends none.
                    if ( _helper.LastError != null )
                    {
                        ZENLALIAAnalytics.instance.MigrationError(Name , _helper.LastError.ServerResponse.Status.ToString());
                    }
                    
                    Logger.Info("Will now DispatchCompleteEvent");
                    DispatchCompleteEvent();
                };
        }
        
        public override string Name
        {
            get { return "android_legacyDeviceIDProvider"; }
        }

        public override MigrationLoginPolicy LoginPolicy
        {
            get
            {
                // Picked up only by the ManualLogin round.
                return MigrationLoginPolicy.ManualLogin;
            }
        }
        
        private void CopyDeviceIDToStorage ( string _deviceID )
        {
            Logger.Info("Will now copy the device ID to the local storage: "+_deviceID);
            // Also stores the flag right after the ID, so the checker's last condition fails on
            // later runs.
            m_storage.Set( "sw_device_id" , _deviceID );
            Logger.Info("      --> new value="+m_storage.Get<string>( "sw_device_id" ) );
            
            m_storage.Set( kDeviceRetrievedFlag , 1 );
            Logger.Info("Also set the flag[device_id_retrieved]"+m_storage.Get<int>( kDeviceRetrievedFlag , 0 ));
        }
        
        /// <summary>
        /// Returns the given token unless it is null or empty. In that case it falls back to the
        /// stored last user token, which may itself be empty.
        /// </summary>
        private string GetLastUsedToken ( string _knownToken )
        {
            Logger.Info("GetLastUsedToken() hasKnownToken="+!string.IsNullOrEmpty(_knownToken) + ", hasStoredToken="+!string.IsNullOrEmpty(m_tokenProvider.UserToken));
            if ( string.IsNullOrEmpty( _knownToken ) )
            {
                _knownToken = m_tokenProvider.UserToken;
            }
            
            Logger.Info(" --> will return a token: "+!string.IsNullOrEmpty(_knownToken));
            return _knownToken;
        }
 
        private bool DeviceIDRetrievedOnce
        {
            get
            {
                // A missing flag reads as 0, so the ID counts as not yet retrieved.
                return m_storage.Get( kDeviceRetrievedFlag , 0 ) == 1;
            }
        }
    }
}
