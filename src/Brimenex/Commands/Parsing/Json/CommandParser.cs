using TinyJSON;

namespace Brimenex.Commands.Parsing.Json
{
	/// <summary>
	/// Simple command parser.
	/// Uses the <code>parameterParserFactory</code> to return concrete parameter parsers.
	/// </summary>
	/// <seealso cref="ParametersParserFactory"/>
    /// <seealso cref="SimpleParametersParserFactory"/>
	/// <seealso cref="CommandParser"/>
	public class CommandParser : AbstractCommandParser
	{
		private IParametersParserFactory m_parameterParserFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="Lum.Commands.Parsing.SimpleCommandParser"/> class.
		/// </summary>
		public CommandParser(IParametersParserFactory _parameterParserFactory)
		{			
			m_parameterParserFactory = _parameterParserFactory;
		}

		/// <summary>
		/// Parses the parameters.
		/// </summary>
		/// <returns>The parameters.</returns>
		/// <param name="_commandType">Command type.</param>
		/// <param name="_jsonData">Json data.</param>
		protected override AbstractCommandParams ParseParameters(string _commandType, Variant _jsonData)
		{
			// The factory must return a parser for every type, since the result is used without a
			// null check.
			return m_parameterParserFactory.GetParser(_commandType).ParseParameters(_jsonData);
		}
	}//class
}//namespace
