/*
 * Builds each of the three alert kinds from its title, message and button texts, then attaches an
 * optional context string before handing the alert back. The context lets the code that shows an
 * alert pass one piece of information to the code that reacts to its closing.
 */
namespace ValleRia.Alerts
{
	public static class AlertFactory
	{
		public static AlertOK CreateOKAlert( string _title, string _message, string _okBtnTxt, string _context = null )
		{
			AlertOK alert = new AlertOK( _title, _message, _okBtnTxt );

			AddContext ( alert, _context );

			return alert;
		}

		public static AlertOKCancel CreateOKCancelAlert( string _title, string _message, string _okBtnTxt, string _cancelBtnTxt, string _context = null )
		{
			AlertOKCancel alert = new AlertOKCancel( _title, _message, _okBtnTxt, _cancelBtnTxt );

			AddContext ( alert, _context );

			return alert;
		}

		public static AlertYesNoCancel CreateYesNoCancelAlert( string _title, string _message, string _yesBtnTxt, string _noBtnTxt, string _cancelBtnTxt, string _context = null )
		{
			AlertYesNoCancel alert = new AlertYesNoCancel( _title, _message, _yesBtnTxt, _noBtnTxt, _cancelBtnTxt );

			AddContext ( alert, _context );

			return alert;
		}

		private static void AddContext ( Alert _alert, string _context )
		{
			// Only a non-null context is written, so leaving it out keeps the context at the null
			// the Alert constructor set.
			if ( _context != null ) {
				_alert.Context = _context;
			}
		}
	}
}
