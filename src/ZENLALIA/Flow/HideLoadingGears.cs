/*
 * Creates and removes two full-screen loading overlays, a dimmed background and a gears graphic.
 * Each is built from a cached Resources prefab under a given NGUI parent, then found and destroyed
 * by its fixed object name. The two actions only hide overlays and then finish at once:
 * HideLoadingGears removes both, and HideLoadingBG removes only the background. Lookups use
 * GameObject.Find on scene-wide names, so hiding works whichever parent the overlay was added to.
 */
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
	public class HideLoadingGears : AbstractAction 
    {
		public HideLoadingGears() { }

		protected override void ExecuteNow()
		{
			LoadingGearsUtils.HideBGPrefab();
			LoadingGearsUtils.HideGearsPrefab();
			Finish();
		}
	}

    public class HideLoadingBG : AbstractAction
    {
        public HideLoadingBG() { }

        protected override void ExecuteNow()
        {
            LoadingGearsUtils.HideBGPrefab();
            Finish();
        }
    }

    public static class LoadingGearsUtils
    {
        public const string LOADING_GEARS_NAME = "LoadingGears";
        public const string LOADING_BG_NAME = "LoadingBG";
        private static GameObject s_bgPrefab;
        private static GameObject s_gearsPrefab;

        public static void ShowBGPrefab(GameObject _parent)
        {
            // The name check makes showing idempotent: a second call while a background exists
            // returns early, so these helpers never stack two overlays.
            if (GameObject.Find(LOADING_BG_NAME) != null)
            {
                return;
            }

            GameObject bgObject = NGUITools.AddChild(_parent, BGPrefab);
            // Only the first UITexture in the new instance's children gets alpha 0.7. The rename
            // after creation lets the guard above and HideBGPrefab find this object.
            bgObject.GetComponentInChildren<UITexture>().alpha = 0.7f;
            bgObject.name = LOADING_BG_NAME;
        }

        public static void ShowGearsPrefab(GameObject _parent)
        {
            if (GameObject.Find(LOADING_GEARS_NAME) != null)
            {
                return;
            }
            
            GameObject gearsObject = NGUITools.AddChild(_parent, GearsPrefab);
            Vector3 localPos = gearsObject.transform.localPosition;
            // Only z is replaced with -31; x and y keep the prefab's local offset.
            localPos.z = -31;
            gearsObject.transform.localPosition = localPos;
            gearsObject.name = LOADING_GEARS_NAME;
        }

        public static void HideBGPrefab()
        {
            GameObject bgObj = GameObject.Find(LOADING_BG_NAME);
            if (bgObj != null)
            {
                GameObject.Destroy(bgObj);
            }
        }

        public static void HideGearsPrefab()
        {
            GameObject gearsObj = GameObject.Find(LOADING_GEARS_NAME);
            if (gearsObj != null)
            {
                GameObject.Destroy(gearsObj);
            }
        }

        private static GameObject BGPrefab
        {
            get
            {
                // The prefab is loaded on first use and cached; a load that yields null is tried
                // again on the next access.
                if (s_bgPrefab == null)
                {
                    s_bgPrefab = Resources.Load("Common/Prefabs/solidBlackFullScreenBG") as GameObject;
                }
                return s_bgPrefab;
            }
        }

        private static GameObject GearsPrefab
        {
            get
            {
                if (s_gearsPrefab == null)
                {
                    s_gearsPrefab = Resources.Load("Common/Prefabs/LoadingGears") as GameObject;
                }
                return s_gearsPrefab;
            }
        }
    }
}
