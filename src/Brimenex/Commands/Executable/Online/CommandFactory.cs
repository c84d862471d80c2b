/*
 * Turns a queued BasicCommand into its online executable form by matching the command's type
 * string. The factory holds the shared services once and hands each command only the ones it
 * needs. All commands get the event dispatcher, identification provider, parser factory and
 * request factory. The login, auth-method, transaction and batch metric commands also get some of
 * the serializer, device info, resource manager and user-state provider. An unknown type yields a
 * no-op command instead of null.
 */
using Brimenex.Commands;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Authentication;
using Brimenex.DeviceInfo;
using Brimenex.GameMetrics;
using Brimenex.Resources;
using Brimenex.Transactions;
using Brimenex.Servercomm;
using Brimenex.State;
using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;
using ValleRia.Utils;

namespace Brimenex.Commands.Executable.Online {
	public class CommandFactory : IExecutableCommandFactory {
		protected IEventDispatcher m_eventDispatcher;
		protected IIdentificationInfoProvider m_identificationProvider;
		protected IServerResponseParserFactory m_parserFactory;
		protected IHttpRequestFactory m_requestFactory;
		protected ISerializer m_serializer;
		protected IResourceMgr m_resourceManager;
		protected IUserStateProvider m_userStateProvider;
		protected ILuminusDeviceInfoProvider m_deviceInfo;
		
		public CommandFactory(IEventDispatcher _eventDispatcher,
		                      IIdentificationInfoProvider _identificationProvider,
		                      IServerResponseParserFactory _parserFactory,
		                      IHttpRequestFactory _requestFactory,
		                      ISerializer _serializer,
		                      IResourceMgr _resourceManager,
		                      IUserStateProvider _userStateProvider,
		                      ILuminusDeviceInfoProvider _deviceInfo)
		{
			m_eventDispatcher = _eventDispatcher;
			m_identificationProvider = _identificationProvider;
			m_parserFactory = _parserFactory;
			m_requestFactory = _requestFactory;
			m_serializer = _serializer;
			m_resourceManager = _resourceManager;
			m_userStateProvider = _userStateProvider;
			m_deviceInfo = _deviceInfo;
		}
		
		/// <summary>
		/// Builds a new command object on every call, so executions share nothing beyond the
		/// injected services. The method is virtual, so a subclass can add or replace types and
		/// fall back to this switch for the rest.
		/// </summary>
		public virtual IExecutableCommand Create(BasicCommand _command)
		{
			switch (_command.type) {
				case "login":
					return new Login(_command, m_eventDispatcher, m_identificationProvider,
					                 m_parserFactory, m_requestFactory, m_deviceInfo, m_serializer);
				case "send_auth_method":
					return new AuthMethodSubmit(_command, m_eventDispatcher, m_identificationProvider,
					                            m_parserFactory, m_requestFactory, m_deviceInfo, m_serializer);
				case "request_user_token_switch":
					return new SwitchUserToken(_command, m_eventDispatcher, m_identificationProvider,
					                           m_parserFactory, m_requestFactory);
				case "upload_file":
					return new UploadFile(_command, m_eventDispatcher, m_identificationProvider,
					                      m_parserFactory, m_requestFactory);
				case "get_resource_list":
					return new GetResourceList(_command, m_eventDispatcher, m_identificationProvider,
					                           m_parserFactory, m_requestFactory);
				// The type "get_game_state" is served by GetUserState, and "get_user_metrics" by
				// GetGameMetrics. Because type strings and class names differ, search by the
				// string when tracing a command.
				case "get_game_state":
					return new GetUserState(_command, m_eventDispatcher, m_identificationProvider,
					                        m_parserFactory, m_requestFactory);
				case "get_user_metrics":
					return new GetGameMetrics(_command, m_eventDispatcher, m_identificationProvider,
					                          m_parserFactory, m_requestFactory);
				case "get_leaderboard_rankings":
					return new GetLeaderboardRankings(_command, m_eventDispatcher, m_identificationProvider,
					                                  m_parserFactory, m_requestFactory);
				case "retrieve_device_id":
					return new RetrieveDeviceID(_command, m_eventDispatcher, m_identificationProvider,
					                            m_parserFactory, m_requestFactory);
				// Transaction is the only command given the resource manager and the user-state
				// provider. It uses them to send resource versions and to merge the returned
				// state.
				case "execute_transaction":
					return new Transaction(_command, m_eventDispatcher, m_identificationProvider,
					                       m_parserFactory, m_requestFactory, m_serializer, m_resourceManager, m_userStateProvider);
				case "update_user_metric":
					return new UpdateGameMetric(_command, m_eventDispatcher,
				                                m_identificationProvider, m_parserFactory, m_requestFactory);
				case "update_user_metrics_batch":
					return new UpdateGameMetricBatch(_command, m_eventDispatcher,
				                                     m_identificationProvider, m_parserFactory, m_requestFactory, m_serializer);
				// Unmatched types, including a misspelled one, return the shared Noop.Instance.
				// Callers need no null check, but such a command runs nothing.
				default:
			        return Noop.Instance;
			}
		}
	}
}
