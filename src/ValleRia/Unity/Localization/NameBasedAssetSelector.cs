/*
 * Selects an asset by language from a table of Resources paths, with one optional fallback path
 * used for languages that have no entry of their own.
 */
using System.Collections.Generic;
using UnityEngine;


namespace ValleRia.Unity.Localization
{
    public class NameBasedAssetSelector : IAssetSelector
    {
        private const string ALL_LANGS = "";

        private Dictionary<string, string> m_pathsByLanguage;


        public NameBasedAssetSelector()
        {
            m_pathsByLanguage = new Dictionary<string, string>();
        }

        public NameBasedAssetSelector AddPath (string _path, params string[] _languages)
        {
            foreach (string lang in _languages)
            {
                // A later call that names the same language overwrites its path.
                m_pathsByLanguage [lang] = _path;
            }                        
            return this;
        }

        public NameBasedAssetSelector AddPath (string _path)
        {            
            m_pathsByLanguage [ALL_LANGS] = _path;            
            return this;
        }

        public NameBasedAssetSelector RemovePath (string _lang)
        {
            m_pathsByLanguage.Remove (_lang);            
            return this;
        }

        public T GetAsset<T>(string _lang) where T : UnityEngine.Object
        {
            return Resources.Load<T>(GetPath(_lang));
        }

        public Dictionary<string, string> AllPaths
        {
            get
            {
                // This is a copy, so changing the returned dictionary does not change the
                // selector.
                return new Dictionary<string, string>(m_pathsByLanguage);
            }
        }

        /// <summary>
        /// Looks for the language first and then the fallback. After AddPath("Fonts/Latin") and
        /// AddPath("Fonts/Jp", "ja"), "ja" gives "Fonts/Jp" and "fr" gives "Fonts/Latin". With no
        /// fallback set, "fr" gives null.
        /// </summary>
        private string GetPath(string _lang)
        {
            string assetPath;
            if (!m_pathsByLanguage.TryGetValue(_lang, out assetPath))
            {                
                if (!m_pathsByLanguage.TryGetValue(ALL_LANGS, out assetPath))
                {
                    return null;
                }
                return assetPath;
            }
            return assetPath;
        }
    }
}
