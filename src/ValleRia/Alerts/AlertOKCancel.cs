/*
 * Two-button alert whose button list holds the OK text at index 0 and the Cancel text at index 1.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Alerts
{
	public class AlertOKCancel : Alert
	{
		// Constructor
		public AlertOKCancel( string _title, string _message, String _okBtnTxt, string _cancelBtnText ) : base( _title, _message, AlertType.OKCancel, new List<String>(){ _okBtnTxt, _cancelBtnText } )
		{
		}

		// Accessors
		public string ButtonTextOK
		{
			get { return ButtonTexts[0]; }
		}

		public string ButtonTextCancel
		{
			// Relies on the constructor putting Cancel second.
			get { return ButtonTexts[1]; }
		}
	}
}
