/*
 * Builds an OnlineRegistrationOnlyFactory from one flat creator, unlike the nested online and
 * offline factory recipes. It combines the offline factory's inputs (rules, cache, metrics) with
 * the online factory's inputs (identification, HTTP, device info, serializer), without
 * resource_mgr. DefaultConfig does not add this recipe.
 */
using Brimenex.Commands.Executable;
using Brimenex.DeviceInfo;
using Brimenex.GameMetrics;
using Brimenex.Offline;
using Brimenex.Servercomm;
using Brimenex.State;
using ValleRia.Cache;
using ValleRia.Serialization;

namespace Brimenex.Core.Config
{
	public class OnlineLoginCommandFactoryRecipe : AbstractConfigRecipe
	{
		public const string OnlineLoginCommandFactoryKey = "online_login_command_factory";

		public OnlineLoginCommandFactoryRecipe ()
		{
			// A new factory is built on each resolution. All nine lookups reuse the caller's
			// parameters, and any missing key becomes null through the as cast and is passed to
			// the constructor unchanged.
			m_container[OnlineLoginCommandFactoryKey] = new ComposableConfigContainer.Creator ((container, parameters) => {

				IUserStateProvider userStateProvider = container["user_state_provider", parameters] as IUserStateProvider;
				RuleExecutionMgr ruleManager = container["rule_execution_mgr", parameters] as RuleExecutionMgr;
				CacheCoordinator cacheTracker = container["cache", parameters] as CacheCoordinator;
				IServerResponseParserFactory parserManager = container["server_response_parser", parameters] as IServerResponseParserFactory;
				IMetricsProvider metricsProvider = container["metrics_provider", parameters] as IMetricsProvider;
				IIdentificationInfoProvider id = container["identification_provider", parameters] as IIdentificationInfoProvider;
				IHttpRequestFactory httpFactory = container["http_request_factory", parameters] as IHttpRequestFactory;
				ILuminusDeviceInfoProvider deviceInfo = container["device_info", parameters] as ILuminusDeviceInfoProvider;
				ISerializer serializer = container["serializer", parameters] as ISerializer;

				return new OnlineRegistrationOnlyFactory (
					parameters.EventDispatcher,
					userStateProvider,
					ruleManager,
					cacheTracker,
					parserManager,
					metricsProvider,
					id,
					httpFactory,
					deviceInfo,
					serializer);
			});
		}
	}
}
