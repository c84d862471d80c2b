using Brimenex.Commands;

namespace Brimenex.Servercomm { 
/// <summary>
/// Is factory for getting the specific instance of a server response parser.
/// </summary>
public interface IServerResponseParserFactory {
	/// <summary>
	/// Returns the parser that fits the given command, so each command type can read its own
	/// response format.
	/// </summary>
	IServerResponseParser GetParser (BasicCommand _cmd);
}

} // Brimenex.Servercomm
