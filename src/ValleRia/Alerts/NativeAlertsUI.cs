/*
 * Shows native mobile dialogs for three kinds of alert and reports how each one was closed through
 * the inherited event dispatcher. Each Show method builds the alert model with AlertFactory,
 * creates the matching plugin dialog, and returns the model at once. The answer comes later, when
 * the plugin's OnComplete handler dispatches an AlertClosed event carrying that same alert object
 * and the button that was pressed. GetAlertButtonType turns the plugin's dialog result into an
 * AlertButtonType according to the alert's Type, so a listener compares the event's alert with the
 * one it got back to tell which dialog closed.
 */
namespace ValleRia.Alerts
{
    /// <summary>
    /// Alerts UI made by Stan's Assets plugin.
    /// </summary>
    public class NativeAlertsUI : ValleRia.Events.EventDispatcher, ValleRia.Alerts.IAlertsUI
    {
        #region Interface implementation
        public AlertOK ShowOKAlert(string _title, string _message, string _okBtnTxt, string _context = null)
        {
            var alert = AlertFactory.CreateOKAlert(_title, _message, _okBtnTxt, _context);
            var plugin = new MobileNativeMessage(_title, _message, _okBtnTxt);
            // A plain message has only one button, so completion is reported as OK without reading
            // any result.
            plugin.OnComplete += () =>
            {
                DispatchEvent(new AlertClosed(alert, AlertButtonType.OK));
            };
            return alert;
        }

        public AlertOKCancel ShowOKCancelAlert(string _title, string _message, string _okBtnTxt, string _cancelBtnTxt, string _context = null)
        {
            var alert = AlertFactory.CreateOKCancelAlert(_title, _message, _okBtnTxt, _cancelBtnTxt, _context);
            var plugin = new MobileNativeDialog(_title, _message, _okBtnTxt, _cancelBtnTxt);
            plugin.OnComplete += (result) =>
            {
                // The alert's own Type chooses the mapping, here OKCancel: YES becomes OK and any
                // other result becomes Cancel.
                DispatchEvent(new AlertClosed(alert, GetAlertButtonType(result, alert.Type)));
            };
            return alert;
        }

        public AlertYesNoCancel ShowYesNoCancelAlert(string _title, string _message, string _yesBtnTxt, string _noBtnTxt, string _cancelBtnTxt, string _context = null)
        {
            var alert = AlertFactory.CreateYesNoCancelAlert(_title, _message, _yesBtnTxt, _noBtnTxt, _cancelBtnTxt, _context);
            var plugin = new MobileNativeRateUs(_title, _message, _yesBtnTxt, _cancelBtnTxt, _noBtnTxt);
            plugin.Start();
            plugin.OnComplete += (result) =>
            {
                DispatchEvent(new AlertClosed(alert, GetAlertButtonType(result, alert.Type)));
            };
            return alert;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Only the YesNoCancel branch reads rate-dialog results: RATED gives Yes, DECLINED gives
        /// No, and anything else gives Cancel. An OK alert yields OK whatever the result, and any
        /// other alert type yields Unknown.
        /// </summary>
        private AlertButtonType GetAlertButtonType(MNDialogResult _result, AlertType _alertType)
        {
            switch (_alertType)
            {
                case AlertType.OK:
                    return AlertButtonType.OK;
                case AlertType.OKCancel:
                    if (_result == MNDialogResult.YES)
                        return AlertButtonType.OK;
                    else
                        return AlertButtonType.Cancel;
                case AlertType.YesNoCancel:
                    if (_result == MNDialogResult.RATED)
                        return AlertButtonType.Yes;
                    else if (_result == MNDialogResult.DECLINED)
                        return AlertButtonType.No;
                    else
                        return AlertButtonType.Cancel;
                default:
                    return AlertButtonType.Unknown;
            }
        }
        #endregion
    }
}
