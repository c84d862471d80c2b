/*
 * Registers a creator that builds a new SimpleServerResponseParserFactory on each resolution.
 */
using Brimenex.Servercomm;
using Brimenex.Servercomm.Json;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the factory of server response parsers.
	/// </summary>
	/// \see IServerResponseParserFactory
	public class ServerResponseParserRecipe : AbstractConfigRecipe
	{
		public const string ServerResponseParserKey = "server_response_parser";

		public ServerResponseParserRecipe ()
		{
			// "context_parser" is looked up with empty parameters, not the caller's. If that entry
			// is not a ContextParserMgr, the factory receives null.
			m_container[ServerResponseParserKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return new SimpleServerResponseParserFactory (container["context_parser"] as ContextParserMgr);
			});
		}
	}
}
