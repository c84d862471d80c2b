/*
 * Runs a server-side rule for the user by posting the rule name, the local versions of the named
 * resources and the raw parameters. On success it fetches fresh metrics, merges the returned user
 * state into the local one and raises the update events. Each path that returns normally ends in
 * one TransactionComplete event: a failure carries only the results, while a success also carries
 * the state and metrics events. The metrics fetch runs a nested GetGameMetrics command on a
 * private dispatcher.
 */
using System;
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.GameMetrics;
using Brimenex.Transactions;
using Brimenex.Events;
using Brimenex.State;

using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;

namespace Brimenex.Commands.Executable.Online {
	public class Transaction : BasicOnlineCommand {
		private ISerializer m_serializer;
		private IResourceMgr m_resourceManager;
		private IUserStateProvider m_userStateProvider;
		
		public Transaction(BasicCommand _cmd,
		                   IEventDispatcher _eventDispatcher,
		                   IIdentificationInfoProvider _idProvider,
		                   IServerResponseParserFactory _parserFactory,
		                   IHttpRequestFactory _requestFactory,
		                   ISerializer _serializer,
		                   IResourceMgr _resourceManager,
		                   IUserStateProvider _userStateProvider) : base(_cmd, _eventDispatcher, _idProvider, _parserFactory, _requestFactory)
		{
			m_serializer = _serializer;
			m_resourceManager = _resourceManager;
			m_userStateProvider = _userStateProvider;
		}
		
		public override void Execute()
		{
			TransactionParams parms = m_basicCommand.parameters as TransactionParams;
			
			SerializationData resourceData = GetSerializableResources(parms.resourceList);
			SerializationData parameterData = GetSerializableTransactionParameters(parms.raw_params);
			
			IWebRequest req = GetRequest("game/transaction/execute/");
			
			string serialized_resources = m_serializer.Serialize(resourceData);
			string serialized_parms = m_serializer.Serialize(parameterData);
			
			Dictionary<string, string> data = new Dictionary<string, string>() {
				{ "rule", parms.rule },
				{ "resource_list", serialized_resources },
				{ "raw_parameters", serialized_parms }
			};
			
			Luminus.Logger.Debug("Sending transaction, rule=" + parms.rule + ", resources=" + serialized_resources + ", raw_params=" + serialized_parms);
			
			ServerResponseTransaction response = GetFromServerWithPost(req, data) as ServerResponseTransaction;
			
			// A null reply covers network errors, error statuses and replies of another type, and
			// all of these are reported as NO_CONNECTION in the result. A reply that parsed but
			// did not succeed keeps its own status.
			if (response == null || !response.Success()) {
				ServerResponseStatus responseStatus = (response == null) ? ServerResponseStatus.NO_CONNECTION : response.Status;
				
				RuleExecutionResult result = new RuleExecutionResult(false, responseStatus, "Server response: " + responseStatus, RuleExecutionResult.AdditionalDirective.DIR_NONE);
				
				TransactionResults results = new TransactionResults(result, parms);
				
				m_eventDispatcher.DispatchEvent(new TransactionComplete(null, null, results));
				
				return;
			}
			
			// A second, separate request that runs only after the transaction succeeded. It may
			// return null, and then no metrics event is raised.
			MetricsContainer metrics = RequestGameMetrics();
			GameMetricsUpdate updateEvent = null;
			UserStateChange userStateEvent = null;
			
			if (metrics != null) {
				updateEvent = new GameMetricsUpdate(metrics);
				m_eventDispatcher.DispatchEvent(updateEvent);
			}
			
			// The server's state is merged onto the local copy from the provider, and the diff is
			// passed through unchanged.
			userStateEvent = new UserStateChange(m_userStateProvider.GetUserState().Merge(response.userState), response.diffState);
			m_eventDispatcher.DispatchEvent(userStateEvent);
			
			TransactionResults transResults = new TransactionResults(new RuleExecutionResult(response.Success(), response.Status,
			                                                                                 String.Empty, RuleExecutionResult.AdditionalDirective.DIR_NONE),
			                                                         parms,
			                                                         response.userState,
			                                                         response.diffState,
			                                                         metrics);
			
			// updateEvent is null here when the metrics request failed.
			m_eventDispatcher.DispatchEvent(new TransactionComplete(userStateEvent, updateEvent, transResults));
		}
		
		/// <summary>
		/// Maps each resource name to its local version, or to 0 when the resource manager lacks
		/// it, so the server can still run the rule. A null list gives an empty map, while a
		/// repeated name makes Dictionary.Add throw ArgumentException.
		/// </summary>
		protected SerializationData GetSerializableResources(IList<string> _resourceList)
		{
			Dictionary<string, int> resData = new Dictionary<string, int>();
			
			if (_resourceList != null) {
				foreach(string resourceName in _resourceList) {
					GameResource res = m_resourceManager.GetResource(resourceName);
					int resVer = 0;
					
					if (res != null) {
						resVer = res.Version;
					} else {
						Luminus.Logger.Error("Cannot serialize resource in Transaction.GetSerializableResources(), because resource does not exist in resource manager:" + resourceName +
						                     ". Maybe resources have not been loaded yet? Using fallback version=0 so that the rule can be handled by the server.");
					}
					
					resData.Add(resourceName, resVer);
				}
			}
			
			return new SerializationData(resData);
		}
		
		protected SerializationData GetSerializableTransactionParameters(IDictionary<string, string> _parameters)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			
			foreach (KeyValuePair<string, string> param in _parameters) {
				data.Add(param.Key, param.Value);
			}
			
			// Commands replayed from offline get an extra "offline" flag. A raw parameter already
			// named "offline" would make this Add throw.
			if (m_basicCommand.offlineOrigin) {
				data.Add("offline", true);
			}
			
			return new SerializationData(data);
		}
		
		protected MetricsContainer RequestGameMetrics()
		{
			MetricsContainer metrics = null;
			
			// A private dispatcher keeps the nested command's events away from the app's
			// listeners.
			EventDispatcher ed = new EventDispatcher();
			
			ed.AddListener(new EventReceiver<GameMetricsUpdate>(_ev => metrics = _ev.Metrics));
			// Answers each ServerError with ErrorHandled on the same dispatcher. This satisfies
			// the wait in HandleErrorResponse, so a failed metrics request does not stall the
			// transaction.
			ed.AddListener(new EventReceiver<ServerError>(_ev => ed.DispatchEvent(new ErrorHandled(_ev))));
			
			GetGameMetrics metricsCommand = new GetGameMetrics(new BasicCommand("get_user_metrics"), ed, m_idProvider, m_parserFactory, m_requestFactory);
			
			metricsCommand.Execute();
			
			// Relies on the listener having run during Execute. The value stays null when the
			// request failed.
			return metrics;
		}
	}
}
