/*
 * Contract returning the parameters parser to use for a command type string.
 */
namespace Brimenex.Commands.Parsing.Json {
	public interface IParametersParserFactory {
		IParametersParser GetParser(string _commandType);
	}
}
