/*
 * Helpers for reaching the current scene's game object and its parent, and for swapping
 * placeholder atlases for resolution-specific ones loaded from Resources.
 */
using ValleRia.Events;
using ValleRia.Logging;
using UnityEngine;
using ZENLALIA.Scenes;
using ValleRia.Unity.Scenes;
using ValleRia.IO;

using Logger = ValleRia.Logging.Logger;

namespace ZENLALIA
{
	public static class SceneUtils
	{
		public static GameObject CurrentSceneParent
		{
			get
			{
				GameObject sceneObject = CurrentSceneGameObj;
				
				return GetSceneParentObject(sceneObject);
			}
		}
		
		public static GameObject CurrentSceneGameObj
		{
			get
			{
				// The current scene must be a MonoBehaviour; otherwise the cast yields null and
				// reading gameObject throws.
				MonoBehaviour currScene = Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;
				return currScene.gameObject;
			}
		}
		
		public static GameObject GetSceneParentObject(GameObject _sceneObject)
		{
			// Returns the direct parent only, or the object itself when it is a root.
			if (_sceneObject.transform.parent != null)
			{
				return _sceneObject.transform.parent.gameObject;
			}
			
			return _sceneObject;
		}
		
		public static void ReplaceDummyAtlas(UIAtlas _dummyAtlas, string _atlasName, string _localPath)
		{
			if (_dummyAtlas == null)
			{
				Logger.Warning("Cannot replace dummy atlas with '" + _atlasName + "' at " + _localPath + ", because the dummy is null.", null);
				return;
			}
			
			// The old replacement material is captured first so it can be unloaded after the new
			// one is assigned.
			Material m = _dummyAtlas.replacement.spriteMaterial;
			
			// The path is the resolution folder, then the local path, then the atlas name.
			// Backslashes become forward slashes because Resources.Load expects slash-separated
			// paths.
			string selectorPath = PathUtils.Combine(new string[] { ResolutionHelper.GetTextureResolutionFolder(), _localPath, _atlasName });
			selectorPath = selectorPath.Replace("\\", "/");
			
			// One resource path supplies both the atlas prefab and its material.
			GameObject go = Resources.Load<GameObject>(selectorPath);
			Material newMat = Resources.Load<Material>(selectorPath);
			
			_dummyAtlas.replacement = go.GetComponent<UIAtlas>();
			_dummyAtlas.replacement.spriteMaterial = newMat; 
			
			Resources.UnloadAsset(m);
		}
		
		public static void CreateAtlasSelector(GameObject parent, UIAtlas _atlas, string _path)
		{
			AtlasSelector atlasSelector = parent.AddComponent<AtlasSelector>();
			atlasSelector.dummyAtlases = new UIAtlas[] { _atlas };
			atlasSelector.path = _path;
			atlasSelector.ReloadAtlases(true);
		}
		
		public static void LoadAtlas(UISprite _sprite, string _dummyPath, string _realPath, string _atlasName = null, string _spriteName = null)
		{
			UIAtlas dummyAtlas = Resources.Load<UIAtlas>(_dummyPath);
			
			Logger.Debug("@@@ -- LoadAtlas dummy: " + _dummyPath + ", real: " + _realPath + "----- loaded atlas: " + dummyAtlas);
			
			if (_atlasName != null)
			{
				dummyAtlas.gameObject.name = _atlasName;
			}
			
			// The sprite gets the placeholder atlas, and the selector added to the sprite's object
			// is given the real path to load from.
			SceneUtils.CreateAtlasSelector(_sprite.gameObject, dummyAtlas, _realPath);
			_sprite.atlas = dummyAtlas;
			
			if (_spriteName != null)
			{
				_sprite.spriteName = _spriteName;
			}
		}
	}
}
