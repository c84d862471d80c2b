/*
 * Registers a lazy CacheUpdater, built either from three standard writers that share one
 * coordinator, serializer and runtime environment looked up by key, or from a caller-supplied
 * writer list.
 */
using System.Collections.Generic;
using Brimenex.Offline.CacheUpdaters;
using ValleRia.Cache;
using ValleRia.Serialization;
using Brimenex.State;

namespace Brimenex.Core.Config
{
	public class CacheUpdaterRecipe : AbstractConfigRecipe
	{
		public CacheUpdaterRecipe() : base()
		{
			m_container["cache_updater"] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				// The parameters are passed on, so the creators behind these keys receive the same
				// event dispatcher when they are first built.
				CacheCoordinator cacheCoordinator = container["cache", parameters] as CacheCoordinator;
				ISerializer serializer = container["serializer", parameters] as ISerializer;
				IRuntimeEnvMgr runtimeEnv = container["runtime_environment", parameters] as IRuntimeEnvMgr;
				return new CacheUpdater(new List<ICacheWriter>{
					new UserStateWriter(cacheCoordinator, serializer, runtimeEnv),
					new ResourcesWriter(cacheCoordinator, serializer),
					new GameMetricsWriter(cacheCoordinator, serializer)
				});
			});
		}
		
		public CacheUpdaterRecipe(List<ICacheWriter> _writers) : base()
		{
			m_container["cache_updater"] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				return new CacheUpdater(_writers);
			});
		}
	}
}
