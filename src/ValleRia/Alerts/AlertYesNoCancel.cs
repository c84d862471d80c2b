/*
 * Three-button alert storing the Yes, No and Cancel texts at indices 0, 1 and 2 of the base list,
 * which the accessors read back by position.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Alerts
{
	public class AlertYesNoCancel : Alert
	{
		// Constructor
		public AlertYesNoCancel( string _title, string _message, string _yesBtnTxt, String _noBtnText, string _cancelBtnText ) : base( _title, _message, AlertType.YesNoCancel, new List<String>(){ _yesBtnTxt, _noBtnText, _cancelBtnText } )
		{
		}

		// Accessors
		public string ButtonTextYes
		{
			get { return ButtonTexts[0]; }
		}

		public string ButtonTextNo
		{
			get { return ButtonTexts[1]; }
		}

		public string ButtonTextCancel
		{
			get { return ButtonTexts[2]; }
		}
	}
}
