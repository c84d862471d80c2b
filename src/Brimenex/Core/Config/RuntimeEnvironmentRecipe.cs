using Brimenex.GameMetrics;
using Brimenex.State;
using ValleRia.Events;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the provider of runtime state operations. If you will not add this recipe, the default 
	/// <see cref="Luminus"/> instance will be used to provide runtime state operations and events.
	/// </summary>
	/// \see Luminus
	/// \see IRuntimeEnvMgr
	public class RuntimeEnvironmentRecipe : AbstractConfigRecipe
	{
		public const string RuntimeEnvironmentKey = "runtime_environment";

		/// <summary>
		/// Reads the runtime environment manager of the shared instance at construction.
		/// </summary>
		public RuntimeEnvironmentRecipe () : this (Luminus.Instance.RuntimeEnvMgr)
		{
		}

		public RuntimeEnvironmentRecipe (IRuntimeEnvMgr _runtimeEnvironment)
		{
			// Every lookup yields this one instance.
			m_container[RuntimeEnvironmentKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return _runtimeEnvironment;
			});
		}
	}
}
