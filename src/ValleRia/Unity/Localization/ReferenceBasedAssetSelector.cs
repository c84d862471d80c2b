/*
 * Holds UnityEngine.Object references assigned at run time, one per language, and returns them
 * without loading anything. Adding an asset for a language that already has one replaces it, and
 * the IEnumerable overload lets several languages share one reference.
 */
using System.Collections.Generic;
using UnityEngine;


namespace ValleRia.Unity.Localization
{
    /// <summary>
    /// Reference based asset selector. This selector allows to directly
    /// assign the instance references in run-time through its interface.
    /// </summary>
    public class ReferenceBasedAssetSelector : IAssetSelector
    {
        private Dictionary<string, Object> m_assetsByLanguage;

        public ReferenceBasedAssetSelector ()
        {
            m_assetsByLanguage = new Dictionary<string, Object> ();
        }

        public void AddAsset(string _lang, Object _asset)
        {
            m_assetsByLanguage[_lang] = _asset;
        }

        public void AddAsset(IEnumerable<string> _langs, Object _asset)
        {
            foreach (string lang in _langs)
            {
                m_assetsByLanguage[lang] = _asset;
            }
        }

        public void RemoveAsset(string _lang)
        {
            m_assetsByLanguage.Remove(_lang);
        }

        public Object GetAsset(string _lang)
        {
            Object asset;
            if (!m_assetsByLanguage.TryGetValue(_lang, out asset))
            {
                return null;
            }
            return asset;
        }
        
        public T GetAsset<T>(string _lang) where T : Object
        {
            // The explicit cast throws InvalidCastException when the stored asset is not a T,
            // while a missing language still gives null.
            return (T)GetAsset(_lang);
        }
        
        public Dictionary<string, Object> AllAssets
        {
            get
            {
                // This is a copy, so editing it does not change the selector.
                return new Dictionary<string, Object> (m_assetsByLanguage);
            }
        }
    }
}
