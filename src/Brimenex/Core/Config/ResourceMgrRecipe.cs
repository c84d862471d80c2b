using Brimenex.GameMetrics;
using Brimenex.Resources;
using ValleRia.Events;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the provider of resource operations. If you will not add this recipe, the default 
	/// <see cref="Luminus"/> instance will be used to provide resources and events.
	/// </summary>
	/// \see Luminus
	/// \see IResourceMgr
	public class ResourceMgrRecipe : AbstractConfigRecipe
	{
		public const string ResourceMgrKey = "resource_mgr";

		/// <summary>
		/// Reads the resource manager of the shared Luminus instance at construction time.
		/// </summary>
		public ResourceMgrRecipe () : this (Luminus.Instance.ResourceMgr)
		{
		}

		public ResourceMgrRecipe (IResourceMgr _resourceMgr)
		{
			// Every lookup yields this one instance.
			m_container[ResourceMgrKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return _resourceMgr;
			});
		}
	}
}
