using Brimenex.Commands;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Commands.Parsing.Json
{
	/// <summary>
	/// Simple command parser factory.
	/// Based on the passed in command type, it creates an instance of a concrete ICommandParser. 
	/// 
	/// New commands need to be added here.
	/// </summary>
	/// <seealso cref="IParametersParserFactory"/>
	/// <seealso cref="CommandParser"/>
    /// <seealso cref="AbstractCommandParser"/>
	public class SimpleParametersParserFactory : IParametersParserFactory
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Lum.Commands.Parsing.SimpleParametersParserFactory"/> class.
		/// </summary>
		public SimpleParametersParserFactory()
		{}
		
		/// <summary>
		/// Gets the parser.
		/// </summary>
		/// <returns>The parser.</returns>
		/// <param name="_commandType">Command type.</param>
		public IParametersParser GetParser(string _commandType)
		{
			// Unlisted types silently get the null parser, so a new parameterised command parses
			// without parameters until it is added here.
			switch(_commandType)
			{
    			// Single and batch metric commands share one parser, which tells them apart by
    			// whether the JSON is an array.
    			case "update_user_metrics_batch":
            	case "update_user_metric":
    				return new MetricsParametersParser();
				case "execute_transaction":
					return new TransactionParametersParser();
                default:
					return new NullParametersParser();
			}
		}
	}//class
}//namespace
