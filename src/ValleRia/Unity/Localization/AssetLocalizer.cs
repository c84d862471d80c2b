/*
 * Static registry of localized assets, kept in a single AssetDictionary created by the static
 * constructor. Assets are added by ID, and the global font, image and sound assets are stored
 * under the three reserved IDs. SetGlobalAsset for a type therefore replaces the previous asset of
 * that type, and GetGlobalAsset returns null until one is set.
 */
using System;
using ValleRia.Localization;
using UnityEngine;


namespace ValleRia.Unity.Localization
{
    public static class AssetLocalizer
    {
        public static string GLOBAL_FONTS = "__global_fonts__";
        public static string GLOBAL_IMAGES = "__global_images__";
        public static string GLOBAL_SOUNDS = "__global_sounds__";

        private static AssetDictionary s_dic;


        static AssetLocalizer ()
        {
            s_dic = new AssetDictionary ();
        }

        public static void SetGlobalAsset (AssetType _type, IAssetSelector _selector)
        {
            AddAsset (GetGlobalAssetIDByType (_type), _selector);
        }

        public static void AddAsset(LocalizedAsset _asset)
        {
            s_dic.AddAsset(_asset);
        }

        public static void AddAsset (string _id, IAssetSelector _selector)
        {
            AddAsset (new LocalizedAsset (_id, _selector));
        }

        public static void RemoveAsset (string _id)
        {
            s_dic.RemoveAsset (_id);
        }

        public static LocalizedAsset GetAsset (string _id)
        {
            return s_dic.GetAsset (_id);
        }

        public static LocalizedAsset GetGlobalAsset (AssetType _type)
        {
            return GetAsset (GetGlobalAssetIDByType (_type));
        }


        /// <summary>
        /// Maps a type to its reserved ID. An AssetType other than Font, Image or Sound throws, so
        /// both SetGlobalAsset and GetGlobalAsset reject it.
        /// </summary>
        private static string GetGlobalAssetIDByType(AssetType _type)
        {
            switch (_type)
            {
                case AssetType.Font:
                    return GLOBAL_FONTS;
                case AssetType.Image:
                    return GLOBAL_IMAGES;
                case AssetType.Sound:
                    return GLOBAL_SOUNDS;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
