/*
 * Single-button alert; the OK text is the only entry in the base button list.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Alerts
{
	public class AlertOK : Alert
	{
		// Constructor
		public AlertOK( string _title, string _message, String _okBtnTxt ) : base( _title, _message, AlertType.OK, new List<String>(){ _okBtnTxt } )
		{
		}

		// Accessors
		public string ButtonTextOK
		{
			get { return ButtonTexts[0]; }
		}
	}
}
