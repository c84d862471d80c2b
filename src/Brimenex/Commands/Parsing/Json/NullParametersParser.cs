using TinyJSON;

namespace Brimenex.Commands.Parsing.Json
{
	/// <summary>
	/// Null parameters parser.
	/// Used for commands which don't have any parameters.
	/// </summary>
	/// <seealso cref="IParametersParser"/>
	public class NullParametersParser : IParametersParser
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Lum.Commands.Parsing.NullParametersParser"/> class.
		/// </summary>
		public NullParametersParser()
		{
		}
		
		/// <summary>
		/// Parses the parameters from the passed in json data.
		/// </summary>
		/// <param name="_json">The json data.</param>
		public AbstractCommandParams ParseParameters(Variant _json)
		{
			// Always null, so commands parsed through this parser carry no parameters.
			return null;
		}
	}//class
}//namespace
