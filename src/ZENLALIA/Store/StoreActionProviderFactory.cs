/*
 * Maps each store context to a provider type: default, upsell, settings (silent IAP) and main menu
 * (silent failures). Each call builds a new instance bound to the given GameObject, with no
 * caching.
 */
using UnityEngine;

namespace ZENLALIA.Store
{
	public static class StoreActionProviderFactory
	{
		public static IStoreActionProvider GetDefaultProvider (GameObject _gameObj)
		{
			return new FullStoreActionProvider (_gameObj);
		}

		public static IStoreActionProvider GetUpsellProvider (GameObject _gameObj)
		{
			return new UpsellStoreActionProvider (_gameObj);
		}

		public static IStoreActionProvider GetSettingsStoreProvider (GameObject _gameObj)
		{
			return new SilentIAPStoreActionProvider (_gameObj);
		}

		public static IStoreActionProvider GetMainMenuStoreProvider (GameObject _gameObj)
		{
			return new SilentFailureStoreActionProvider (_gameObj);
		}
	}
}
