/*
 * Sets up the cache coordinator and its parts under string keys: file-backed live and default
 * stores, expiration choosers, a state map, and a BuildCache creator that assembles them. Optional
 * defaults passed to the constructor take precedence over the creators registered for the same
 * keys.
 */
using System;
using ValleRia.Application;
using ValleRia.Cache;
using ValleRia.IO;

namespace Brimenex.Core.Config
{
	public class CacheRecipe : AbstractConfigRecipe
	{
		public const string CacheKey = "cache";
		public const string DefaultCacheStoreKey = "default_cache_store";
		public const string DefaultExpirationPolicyChooserKey = "default_expiration_policy_chooser";
		
		public const string CacheStoreKey = "cache_store";
		public const string ExpirationPolicyChooserKey = "expiration_policy_chooser";
		public const string CacheStateKey = "cache_state";
		
		public CacheRecipe(string _writablePath, IHistoricalVersionProvider _versionProvider) : this(_writablePath, _versionProvider, null, null)
		{

		}
		
		public CacheRecipe(string _writablePath, IHistoricalVersionProvider _versionProvider, ICacheStore _default, IExpirationPolicyChooser _defaultExpiration)
		{
			// Plain values land among the cached values, which a lookup checks before creators, so
			// this store beats the file-based creator set for the same key below.
			if (_default != null) {
				m_container[DefaultCacheStoreKey] = _default;
			}
			
			if (_defaultExpiration != null) {
				m_container[DefaultExpirationPolicyChooserKey] = _defaultExpiration;
			}
			
			
			// BuildCache reads the other parts from the container it is called with, so a later
			// recipe that replaces one of them changes the coordinator.
			m_container[CacheKey] = new ComposableConfigContainer.Creator(BuildCache);
			m_container[CacheStoreKey] = CreateFileCacheStore(_writablePath, CacheKey, CacheRecipe.CacheKey);
			// Same path pieces as the line above except the last: profile path, "cache",
			// "defaults" here versus profile path, "cache", "cache" for the live store.
			m_container[DefaultCacheStoreKey] = CreateFileCacheStore(_writablePath, CacheRecipe.CacheKey, "defaults");
			m_container[DefaultExpirationPolicyChooserKey] = (ComposableConfigContainer.Creator)delegate(IComposableConfigContainer _container, ConfigParameters _parameters) {
				return new NoExpirationPolicyChooser();
			};
			
			m_container[ExpirationPolicyChooserKey] = new ConstExpirationPolicyChooser(
				new KeyBasedExpiration(new ConstExpiration(true), "get_resource_list", new NewAppVersionExpiration(_versionProvider)
			));
			
			m_container[CacheStateKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer c, ConfigParameters p) {
				return new MapState();
			});
		}
		
		protected object BuildCache(IComposableConfigContainer _container, ConfigParameters _parameters)
		{
			CacheCoordinatorBuilder ccb = new CacheCoordinatorBuilder();
			ccb.DefaultsExpirationPolicyChooser = _container[DefaultExpirationPolicyChooserKey] as IExpirationPolicyChooser;
			ccb.ExpirationPolicyChooser = _container[ExpirationPolicyChooserKey] as IExpirationPolicyChooser;
			ccb.CacheStore = _container[CacheStoreKey] as ICacheStore;
			ccb.DefaultsCacheStore = _container[DefaultCacheStoreKey] as ICacheStore;
			ccb.CacheState = _container[CacheStateKey] as ICacheState;
			return ccb.CacheCoordinator;
		}
		
		public ComposableConfigContainer.Creator CreateFileCacheStore(string _basePath, string _cachePath, string _cacheDirectory)
		{
			return (ComposableConfigContainer.Creator)delegate(IComposableConfigContainer _container, ConfigParameters _parameters) {
				// Resolved inside the creator, so the profile path and token provider are read on
				// first lookup; MostRecentUserTokenKey must be registered by another recipe.
				string cacheDir = PathUtils.Combine(Paths.GetProfilePath(_basePath), _cachePath, _cacheDirectory);
				TokenBasedPathProvider pathProvider = new TokenBasedPathProvider(cacheDir, (_container[ComposableConfig.MostRecentUserTokenKey] as IUserTokenProvider));
				
				return new DynamicFileCacheStore(new FileCacheStore(pathProvider.Path), pathProvider);
			};
		}
		
		public ComposableConfigContainer.Creator CreateExpirationPolicyChooser(TimeSpan _span)
		{
			// The constructor does not register this; the returned Creator yields a chooser that
			// maps the empty condition set to an expiration of the given span.
			return (ComposableConfigContainer.Creator)delegate(IComposableConfigContainer _container, ConfigParameters _parameters) {
				StatemapExpirationPolicyChooser expirationPolicyChooser = new StatemapExpirationPolicyChooser();
				expirationPolicyChooser.AddConditions(StatemapExpirationPolicyChooser.EmptyConditions, new DurationExpiration(_span));
				return expirationPolicyChooser;
			};
		}
	}
}
