/*
 * Registers the offline command factory as a creator nested inside another creator. Resolving the
 * key yields a second creator, and only running that creator gathers the user state, rule, cache,
 * parser and metrics components and builds the CommandFactory.
 */
using Brimenex.Commands.Executable.Offline;
using Brimenex.Events;
using Brimenex.GameMetrics;
using Brimenex.Offline;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.State;
using ValleRia.Cache;
using ValleRia.Events;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the factory of game commands executed while offline.
	/// </summary>
	public class OfflineCommandFactoryRecipe : AbstractConfigRecipe
	{
		public const string OfflineCommandFactoryKey = "offline_command_factory";

		public OfflineCommandFactoryRecipe ()
		{
			// The outer c and p are ignored. The inner lambda resolves every dependency with the
			// container and parameters it is given. A key that is missing or holds the wrong type
			// becomes null through the as cast and is passed on unchanged.
			m_container[OfflineCommandFactoryKey] = new ComposableConfigContainer.Creator ((c, p) => {
				return new ComposableConfigContainer.Creator ((container, parameters) => {
					IUserStateProvider userStateProvider = container["user_state_provider", parameters] as IUserStateProvider;
					RuleExecutionMgr ruleManager = container["rule_execution_mgr", parameters] as RuleExecutionMgr;
					CacheCoordinator coordinator = container["cache", parameters] as CacheCoordinator;
					IServerResponseParserFactory parser = container["server_response_parser", parameters] as IServerResponseParserFactory;
					IMetricsProvider metricsProvider = container["metrics_provider", parameters] as IMetricsProvider;

					return new CommandFactory (
						parameters.EventDispatcher,
						userStateProvider,
						ruleManager,
						coordinator,
						parser,
						metricsProvider);
				});
			});
		}
	}
}
