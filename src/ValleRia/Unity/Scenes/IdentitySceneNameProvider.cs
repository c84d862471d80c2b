/*
 * A scene name provider that returns level names and root object names unchanged in both
 * directions.
 */
namespace ValleRia.Unity.Scenes
{
	public class IdentitySceneNameProvider : ISceneNameProvider
	{

		public string LevelToGameObject(string _levelName)
		{
			return _levelName;
		}
		
		public string GameObjectToLevel(string _gameObjectName)
		{
			return _gameObjectName;
		}
	}
}
