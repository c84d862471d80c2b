/*
 * Contract that turns a serialized command string into a BasicCommand.
 */
namespace Brimenex.Commands.Parsing {
	public interface ICommandParser {
		BasicCommand ParseCommand(string _serializedCommand);
	}
}
