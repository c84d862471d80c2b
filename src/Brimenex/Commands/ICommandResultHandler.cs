/*
 * Callbacks for each kind of server response, one method per kind; most also take a flag telling
 * whether the response arrived while online.
 */
using Brimenex.Servercomm;

namespace Brimenex.Commands
{
	public interface ICommandResultHandler
	{
		void handleRegisterResults(ServerResponseToken _response);
		void handleTokenSwitchResults(ServerResponseToken _response);
		void handleAuthMethodResults(ServerResponseBasic _response);
		void handleSendAnalyticsResults(ServerResponseBasic _response);
		/// <summary>
		/// Unlike the other callbacks, this one also receives the UserStateRequestType that was
		/// passed with the request.
		/// </summary>
		void handleGetGameStateResults(ServerResponseUserState _response, UserStateRequestType _requestParams, bool _online);
		void handleGetResourceListResults(ServerResponseResources _response, bool _online);
		void handleTransactionExecutionResults(ServerResponseTransaction _response, bool _online);
		void handleModifyResStateResults(ServerResponseBasic _response, bool _online);
		void handleGetUserMetricsResults(ServerResponseGameMetrics _response, bool _online);
		void handleUpdateUserMetricResults(ServerResponseGameMetrics _response, bool _online);
	}
}
