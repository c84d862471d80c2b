using ValleRia.Events;

namespace ValleRia.Alerts {

/// <summary>
/// Provides an API for displaying alerts and their events.
/// </summary>
public interface IAlertsUI : IEventDispatcher {

	/// <summary>
	/// Shows the alert with one OK button.
	/// </summary>
	/// <param name="_title">The alert title.</param>
	/// <param name="_message">The alert message.</param>
	/// <param name="_okBtnTxt">OK button text.</param>
	AlertOK	ShowOKAlert 
			(string _title, string _message, string _okBtnTxt, string _context = null);

	/// <summary>
	/// Shows the alert with OK and Cancel buttons.
	/// </summary>
	/// <param name="_title">The alert title.</param>
	/// <param name="_message">The alert message.</param>
	/// <param name="_okBtnTxt">OK button text.</param>
	/// <param name="_cancelBtnTxt">Cancel button text.</param>
	AlertOKCancel ShowOKCancelAlert 
			(string _title, string _message, string _okBtnTxt, string _cancelBtnTxt, string _context = null);

	/// <summary>
	/// Shows the alert with Yes, No and Cancel buttons.
	/// </summary>
	/// <param name="_title">The alert title.</param>
	/// <param name="_message">The alert message.</param>
	/// <param name="_okBtnTxt">OK button text.</param>
	/// <param name="_cancelBtnTxt">Cancel button text.</param>
	AlertYesNoCancel ShowYesNoCancelAlert 
			(string _title, string _message, string _yesBtnTxt, string _noBtnTxt, string _cancelBtnTxt, string _context = null);
}

} // ValleRia.Alerts
