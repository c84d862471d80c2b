/*
 * Action that, when executed, places the loading background prefab on the current scene's game
 * object and then finishes immediately.
 */
using UnityEngine;

using ValleRia.Actions;

namespace ZENLALIA.Flow {
    public class ShowLoadingBG : AbstractAction
    {

        public ShowLoadingBG() {

        }

        protected override void ExecuteNow()
        {
        
            CreatePrefab();

            // Finish runs right after the prefab step, whether or not a scene was found.
            Finish();

        }


     
        void CreatePrefab()
        {



            GameObject go = GetCurrentScene();

            if (go != null)
            {


                LoadingGearsUtils.ShowBGPrefab(go);
              
                
             



            }


        }


        GameObject GetCurrentScene()
        {
            // The cast gives null when there is no current scene or it is not a MonoBehaviour, and
            // then nothing is shown.
            MonoBehaviour scene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as MonoBehaviour;

            return scene == null ? null : scene.gameObject;
        }


    }



}
