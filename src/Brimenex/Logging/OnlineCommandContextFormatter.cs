using System.Collections.Generic;
using System.Text;

using Brimenex.Commands;
using Brimenex.Servercomm.Serialization;

using ValleRia.Logging;

namespace Brimenex.Logging
{
	/// <summary>
	/// The OnlineCommandContextFormatter formats a chained command (lum:basic-command) for logging.
	/// </summary>
	public class OnlineCommandContextFormatter : IContextFormatter
	{
		public OnlineCommandContextFormatter()
		{
		}

		/// <summary>
		/// A null context or a missing basic-command key gives an empty string, never null.
		/// </summary>
		public string Format(IDictionary<string, object> _context)
		{
			string logLine = string.Empty;

			if(_context == null)
				return logLine;

			if(_context.ContainsKey(ExecutorParams.kChainedCommandDictKey_BasicCommand))
				logLine += FormatBasicCommand(_context[ExecutorParams.kChainedCommandDictKey_BasicCommand] as BasicCommand);

			return logLine;
		}

		/// <summary>
		/// Formats the command as a log statement.
		/// </summary>
		/// <returns>The command as log statement.</returns>
		/// <param name="_command">Command.</param>
		public string FormatBasicCommand(BasicCommand _command)
		{

			if(_command != null)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine(" command: " + _command.type);
				if(_command.parameters != null)
				{
					// The parameters line is left out when the command has no parameters.
					JsonSerializer ser = new JsonSerializer();
					sb.AppendLine (" request_params: " + ser.Serialize(_command.parameters.GetSerializationData()));
				}

				return sb.ToString();
			}

			return string.Empty;
		}
	}
}
