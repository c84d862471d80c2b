/*
 * Maps level names to game object names and back.
 */
namespace ValleRia.Unity.Scenes
{
	public interface ISceneNameProvider
	{
		string LevelToGameObject( string _levelName );
		string GameObjectToLevel( string _gameObjectName );
	}
}
