/*
 * Builds the Resources path for a language by replacing every {lang} placeholder in one format
 * string, so a single pattern covers all languages.
 */
using System;
using UnityEngine;


namespace ValleRia.Unity.Localization
{    
    public class PathBasedAssetSelector : IAssetSelector
    {
        public const string LANGUAGE_PLACEHOLDER = "{lang}";

        public string PathFormat
        {
            get
            {
                return m_pathFormat;
            }
            set
            {
                m_pathFormat = value;
            }
        }

        private string m_pathFormat;

        
        public PathBasedAssetSelector (string _pathFormat)
        {
            m_pathFormat = _pathFormat;

            // A format without the placeholder is rejected, because every language would otherwise
            // load the same path.
            if (!m_pathFormat.Contains(LANGUAGE_PLACEHOLDER))
            {
                throw new ArgumentException ("Invalid asset selector. The given path must contain the given asset type. " + _pathFormat + " must contain the string: {lang}");
            }
        }

        public T GetAsset<T>(string _lang) where T : UnityEngine.Object
        {
            return Resources.Load<T>(GetPath(_lang));
        }

        private string GetPath(string _lang)
        {
            // For example, "Fonts/{lang}/Main" with "es" gives "Fonts/es/Main".
            return m_pathFormat.Replace(LANGUAGE_PLACEHOLDER, _lang);
        }
    }
}
