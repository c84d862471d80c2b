/*
 * Contract turning a TinyJSON Variant into an AbstractCommandParams instance.
 */
using TinyJSON;

namespace Brimenex.Commands.Parsing.Json {
	public interface IParametersParser {
		AbstractCommandParams ParseParameters(Variant _jsonData);
	}
}
