using UnityEngine;
using Prime31;
using ValleRia;
using ValleRia.Actions;

namespace ZENLALIA
{
    /// <summary>
    /// Handles some basic Android runtime permissions, including storage (obb) and 
    /// notifications access.
    /// </summary>
    public static class AndroidPermissionMgr
    {
        /// <summary>
        /// Storage permission is needed to read the downloaded expansion (obb) content.
        /// </summary>
        private const string OBB_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";        
        /// <summary>
        /// Results from other permission requests carry a different code and are ignored by
        /// HandlePermissionResult.
        /// </summary>
        private const int OBB_REQUEST_CODE = 778899;
        private static IAction s_onOBBSuccess = null;
        private static IAction s_onOBBFailure = null;
        private static IAction s_onNeverAskAgain = null;

        /// <summary>
        /// Static, so it counts requests for the life of the process; it resets only when the app
        /// restarts.
        /// </summary>
        private static int s_timesRequestedOBBPerm = 0;

        /// <summary> Performs a number of actions based on the state of the storage permissions. _onSuccess is called if we have 
        /// it, _onFailure when the user clicks 'Cancel' on the permissionsdialog, _onShowRationale when the user has checked 'Never 
        /// Ask Again' to serve up the info message before actually asking, and _onNeverAskAgain if the user has actually checked 
        /// that off in the permission dialog.</summary>
        public static void CheckOBBPermission( IAction _onSuccess, IAction _onFailure, IAction _onShowRationale, IAction _onNeverAskAgain )
        {            
            // The callbacks are kept because the permission result arrives later through an event;
            // each call overwrites the previous ones.
            s_onOBBSuccess = _onSuccess;
            s_onOBBFailure = _onFailure;
            s_onNeverAskAgain = _onNeverAskAgain;

            bool hasPermission = HasPermission();
            Debug.Log(" ## hasPermission: " + hasPermission);
            if ( hasPermission )
            {
                // have permission, continue.
                s_onOBBSuccess.Execute();
            }
            else if ( EtceteraAndroid.shouldShowRequestPermissionRationale( OBB_PERMISSION ) )
            {                                                
                // user click 'Never show again'                
                Debug.Log(" ## shouldShowRequestPermissionRationale: true");
                // _onShowRationale is not stored; the dialog is expected to call
                // ContinueAfterOBBRationale to go on with the request.
                _onShowRationale.Execute();
            }
            else
            {                
                // exapnsion not downloaded and not showing rationale - check if we've already requested it this session.
                // The shouldShowRequestPermissionRationale API will return false either before the user has seen and 
                // accepted the permissionsm, but after they've seen it - more than once. So we kludge around that.
                // Because we want to make sure we restart our app after we download expansions and they're free to return
                // to the app at any time, we'll keep track of this here.
                Debug.Log(" ## shouldShowRequestPermissionRationale: false, s_timesRequestedOBBPerm=" + s_timesRequestedOBBPerm);
                // The rationale check returns false both before the first request and after "Never
                // ask again", so the request count is what tells the two apart.
                if ( s_timesRequestedOBBPerm == 0 )
                {
                    // haven't done it yet, request it.
                    RequestExternalStoragePermission();                    
                }
                else
                {
                    // check if they just clicked 'Never Show Again'                    
                    // Never show again.                    
                    s_onNeverAskAgain.Execute();
                }                                
            }
        }

        /// <summary> Returns whether or not we have the required OBB permission.</summary>
        public static bool HasPermission()
        {                                                                
            return EtceteraAndroid.checkSelfPermission( OBB_PERMISSION );            
        }
        
        /// <summary> Called by our info dialog when it's dismissed, continues the request
        /// for the required storage permissions.</summary>
        public static void ContinueAfterOBBRationale()
        {
            RequestExternalStoragePermission();
        }
        
        /// <summary> Kicks off the request for permissions.</summary>
        private static void RequestExternalStoragePermission()         
        {            
            // Counted before the request, so the next CheckOBBPermission call treats a missing
            // permission as "never ask again".
            s_timesRequestedOBBPerm++;
            // Removing before adding keeps exactly one subscription, so repeated requests do not
            // fire the handler more than once.
            EtceteraAndroidManager.onRequestPermissionsResultEvent -= HandlePermissionResult;
            EtceteraAndroidManager.onRequestPermissionsResultEvent += HandlePermissionResult;
            EtceteraAndroid.requestPermissions( new string[1] { OBB_PERMISSION }, OBB_REQUEST_CODE );            
        }

        /// <summary> Handles the results from the Android permission dialog. </summary>
        private static void HandlePermissionResult( EtceteraAndroidManager.PermissionsResult _result )
        {
            if(_result.requestCode == OBB_REQUEST_CODE)
            {
                // Only the first result is read, since only one permission is requested.
                bool isGranted = (_result.permissions.Length > 0 && _result.grantResults[0]);

                if (isGranted)
                {
                    s_onOBBSuccess.Execute();
                }
                else
                {
                    // After a denial, a false rationale check means the user chose "Never ask
                    // again"; true means a plain cancel.
                    if (!EtceteraAndroid.shouldShowRequestPermissionRationale(OBB_PERMISSION))
                    {
                        s_onNeverAskAgain.Execute();
                    }
                    else
                    {
                        s_onOBBFailure.Execute();
                    }                    
                }                   
            }            
        }

    }
}
