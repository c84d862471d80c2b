using Brimenex.Events;
using Brimenex.GameMetrics;
using ValleRia.Events;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the provider of metrics. If you will not add this recipe, the default 
	/// <see cref="Luminus"/> instance will be used to provide metrics and events.
	/// </summary>
	/// \see Luminus
	/// \see IMetricsProvider
	public class MetricsProviderRecipe : AbstractConfigRecipe
	{
		public const string MetricsProviderKey = "metrics_provider";

		/// <summary>
		/// Reads the metrics manager of the shared Luminus instance when the recipe is
		/// constructed, not when the key is resolved.
		/// </summary>
		public MetricsProviderRecipe () : this (Luminus.Instance.GameMetricsMgr)
		{
		}

		public MetricsProviderRecipe (IMetricsProvider _metricsProvider)
		{
			// The creator ignores the container and parameters, so every lookup returns the same
			// provider instance.
			m_container[MetricsProviderKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return _metricsProvider;
			});
		}
	}
}
