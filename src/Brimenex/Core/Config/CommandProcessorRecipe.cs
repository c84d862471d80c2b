/*
 * Registers a lazy ExecutableCommandProcessor whose command factory is looked up by key when the
 * processor is first built.
 */
using Brimenex.Commands;

namespace Brimenex.Core.Config
{
	public class CommandProcessorRecipe : AbstractConfigRecipe
	{
		
		public CommandProcessorRecipe(string _factoryKey) : base()
		{
			m_container[ComposableConfig.ProcessorKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				return new ExecutableCommandProcessor(container[_factoryKey, parameters] as IExecutableCommandFactory);
			});
		}
		
		/// <summary>
		/// Same as above but stored under _destinationKey, e.g. a second processor fed by the
		/// factory at "connection_based_command_factory".
		/// </summary>
		public CommandProcessorRecipe(string _destinationKey, string _factoryKey) : base()
		{
			m_container[_destinationKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				return new ExecutableCommandProcessor(container[_factoryKey, parameters] as IExecutableCommandFactory);
			});
		}
	}
}
