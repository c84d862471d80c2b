/*
 * Builds triggers for a named scene or store page becoming ready, each bound to the Scenes
 * singleton instance.
 */
using ZENLALIA.Data;
using ZENLALIA.Scenes;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public static class TriggerFactory
	{
		public static ITrigger CreateSceneReady(string _sceneName)
		{
			return new SceneReadyTrigger(_sceneName, Scenes.Scenes.Instance);
		}

		public static ITrigger CreateStorePageReady(string _storePageName)
		{
			return new StorePageReadyTrigger(_storePageName, Scenes.Scenes.Instance);
		}
	}
}
