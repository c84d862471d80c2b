/*
 * Registers under "leaderboards" a creator that builds a new LeaderboardsMgr on each resolution.
 */
using Brimenex.Events;
using Brimenex.GameMetrics;
using Brimenex.Leaderboards;
using Brimenex.Servercomm;
using Brimenex.State;
using Brimenex.Synchronization;
using ValleRia.Events;
using ValleRia.PersistentStorage;
using Brimenex.Servercomm.Serialization;
using Brimenex.Offline;
using Brimenex.Commands;
using Brimenex.DeviceInfo;
using Brimenex.Resources;
using Brimenex.Commands.Executable.Online;
using Brimenex.Commands.Parsing;
using ValleRia.Cache;
using Brimenex.ConnectionMode;
using Brimenex.Errors.Handlers;
using ValleRia.Serialization;
using ValleRia.IO;
using ValleRia.Application;
using Brimenex.Offline.Transactions;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the leaderboards system.
	/// </summary>
	public class LeaderboardsRecipe : AbstractConfigRecipe
	{
		public LeaderboardsRecipe (LeaderboardsConfig _config, IPersistentStorage _persistentStorage)
		{
			// The config and storage are captured when the recipe is built. The processor runner
			// and event dispatcher come from the parameters of each lookup, so the manager uses
			// whatever the resolving caller supplies.
			m_container["leaderboards"] = new ComposableConfigContainer.Creator ((container, parameters) => {

				return new LeaderboardsMgr (
								parameters.LuminusProcessorRunner,
								_config,
								parameters.EventDispatcher,
								_persistentStorage);
			});
		}
	}
}
