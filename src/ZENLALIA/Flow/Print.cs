/*
 * Writes the message to the shared logger at the chosen level, Debug unless given, and finishes
 * immediately.
 */
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Logging;

namespace ZENLALIA.Flow
{
	public class Print : AbstractAction
	{
		private string m_message;
		private LogLevel m_logLevel;

		public Print(string _message, LogLevel _logLevel = LogLevel.Debug)
		{
			m_message = _message;
			m_logLevel = _logLevel;
		}

		protected override void ExecuteNow() 
		{
			ValleRia.Logging.Logger.Log(m_logLevel, m_message);
			Finish();
		}
	}
}
