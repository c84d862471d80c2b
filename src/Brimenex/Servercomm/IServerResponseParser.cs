/*
 * Contract for turning a raw server response string into a ServerResponseBasic.
 */
using TinyJSON;

namespace  Brimenex.Servercomm {

public interface IServerResponseParser {
	ServerResponseBasic ParseResponse(string _response);

}


} // Brimenex.Servercomm
