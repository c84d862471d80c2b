/*
 * Registers a lazy CompositeConnectionMode and stores the initial mode as a plain value.
 */
using Brimenex.ConnectionMode;

namespace Brimenex.Core.Config
{
	public class ConnectionModeRecipe : AbstractConfigRecipe
	{
		public const string ConnectionModeKey = "connection_mode";
		
		public ConnectionModeRecipe(AbstractConnectionMode.Mode _initialConnMode, System.Collections.Generic.IList<IConnectionAvailability> m_availability) : base()
		{
			m_container[ConnectionModeKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				// The event dispatcher comes from the first lookup's parameters, so this key needs
				// a lookup that passes one.
				return new CompositeConnectionMode(parameters.EventDispatcher, m_availability);
			});
			
			m_container[ComposableConfig.InitialConnectionModeKey] = _initialConnMode;
		}
	}
}
