/*
 * Action that puts the loading background and then the gears prefab on the current scene's game
 * object, and finishes immediately without waiting on either.
 */
using UnityEngine;

using ValleRia.Actions;

namespace ZENLALIA.Flow {
    public class ShowLoadingGears : AbstractAction
    {

        public ShowLoadingGears() {

        }

        protected override void ExecuteNow()
        {
        
            CreatePrefab();

            Finish();

        }


     
        void CreatePrefab()
        {



            GameObject go = GetCurrentScene();

            // With no current scene that is a MonoBehaviour, both prefabs are skipped, but the
            // action still finishes.
            if (go != null)
            {


                LoadingGearsUtils.ShowBGPrefab(go);
                LoadingGearsUtils.ShowGearsPrefab(go);
                
             



            }


        }


        GameObject GetCurrentScene()
        {
            MonoBehaviour scene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;

            return scene == null ? null : scene.gameObject;
        }


    }



}
