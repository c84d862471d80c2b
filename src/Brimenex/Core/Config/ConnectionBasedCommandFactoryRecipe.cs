/*
 * Registers a lazy ConnectionBasedCommandFactory that maps Online and Offline modes to factories
 * looked up by key, together with the connection mode and command storage.
 */
using Brimenex.Commands;
using Brimenex.Commands.Executable;
using Brimenex.ConnectionMode;
using Brimenex.Synchronization;

namespace Brimenex.Core.Config
{
	public class ConnectionBasedCommandFactoryRecipe : AbstractConfigRecipe
	{
		public const string ConnectionBasedCommandFactoryKey = "connection_based_command_factory";
		
		public ConnectionBasedCommandFactoryRecipe() : base()
		{
			m_container[ConnectionBasedCommandFactoryKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				// All four keys must be registered by other recipes; an entry of the wrong type
				// arrives here as null because of the as casts.
				IExecutableCommandFactory onlineFactory = container["online_command_factory", parameters] as IExecutableCommandFactory;
				IExecutableCommandFactory offlineFactory = container["offline_command_factory", parameters] as IExecutableCommandFactory;
				AbstractConnectionMode connectionMode = container["connection_mode", parameters] as AbstractConnectionMode;
				ICommandStorage commandStorage = container["command_storage", parameters] as ICommandStorage;
				
				// Only the two listed modes get a factory; any other Mode value has no entry in
				// this map.
				return new ConnectionBasedCommandFactory(
					new System.Collections.Generic.Dictionary<AbstractConnectionMode.Mode, IExecutableCommandFactory>{
						{AbstractConnectionMode.Mode.Online, onlineFactory},
						{AbstractConnectionMode.Mode.Offline, offlineFactory}
					},
					connectionMode, 
					commandStorage
				);
			});
		}
	}
}
