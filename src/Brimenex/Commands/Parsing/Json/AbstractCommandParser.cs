using ValleRia.Events;

using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Commands.Parsing.Json
{
	/// <summary>
	/// Command parser base class.
	/// Uses the TinyJSON lib to read the serialized command and parse it into a BasicCommand instance.
	/// The mandatory <code>type</code> key's value will be used to create a BasicCommand with that type.
	/// The parameters object - if any - will be passed to the <code>ParseParameters</code> virtual.
	/// </summary>
	/// <seealso cref="CommandParser"/>
	/// <seealso cref="SimpleCommandParserFactory"/>
	public abstract class AbstractCommandParser : ICommandParser
	{
		const string TypeKey = "type";
		const string ParamsKey = "parameters";

		/// <summary>
		/// Initializes a new instance of the <see cref="Lum.Commands.Parsing.AbstractCommandParser"/> class.
		/// </summary>
		protected AbstractCommandParser()
		{}

		/// <summary>
		/// Parses a command from serialized data.
		/// </summary>
		/// <returns>A Command with the appropriate parameters, or null for invalid serialized data</returns>
		public BasicCommand ParseCommand(string _serializedCommand)
		{
			// Anything that does not load as a JSON object, such as an array or a scalar, becomes
			// null and the command is rejected.
			ProxyObject rootObject = JSON.Load(_serializedCommand) as ProxyObject;
			return ParseCommand(rootObject);
		}

		/// <summary>
		/// Parses the command based on the provided proxy object, since this class will handle the Json serialized version.
		/// </summary>
		/// <returns>The basic command.</returns>
		/// <param name="_jsonData">Json data.</param>
		protected virtual BasicCommand ParseCommand(ProxyObject _jsonData)
		{
			if (null == _jsonData)
			{
				return null;
			}

			// The type key is required; the parameters key is optional and its value is passed on
			// as-is, even when absent.
			if (!_jsonData.HasKey(TypeKey))
			{
				return null;
			}
			string type = _jsonData[TypeKey].ToString();
			// The parameters parser is chosen by the type string, so an unrecognised type still
			// yields a command, with whatever that parser returns.
			return new BasicCommand(
				type, 
				ParseParameters(type, _jsonData.HasKey(ParamsKey) ? _jsonData[ParamsKey] : null)
			);
		}

		/// <summary>
		/// Parses the parameters.
		/// </summary>
		/// <returns>The parameters.</returns>
		/// <param name="_commandType">Command type.</param>
		/// <param name="_jsonData">Json data.</param>
		protected abstract AbstractCommandParams ParseParameters(string _commandType, Variant _jsonData);
	}//class
}//namespace
