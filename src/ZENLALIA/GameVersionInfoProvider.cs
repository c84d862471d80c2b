/*
 * Decides whether a per-version text resource should be shown, loads that text, and records
 * through the flag manager that it was shown. Callers check ShouldShowInfoForVersion, then read
 * GetVersionInfo, then call OnWhatsNewShown, which sets the flag that makes the first check return
 * false afterwards. Resource paths use a normalized version and prefer a file suffixed with the
 * current platform name over the generic one, while the shown flag is keyed by the version string
 * exactly as passed in.
 */
using ZENLALIA.Flow;
using ValleRia.Core;
using ValleRia.Utils.String;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZENLALIA
{
    /// <summary>
    /// Provides information about a new version of the game.
    /// Should be initialized with a list of versions, then asks for version info and whether info was already shown.
    /// </summary>
    public class GameVersionInfoProvider
    {
        /// <summary>
        /// Placeholder 0 is the normalized version and 1 is either empty or an underscore plus the
        /// platform name, e.g. version 1.2.3 gives Common/dat/whats-new/v1.2.3 for the generic
        /// file.
        /// </summary>
        private const string VER_FILE_PATH_FORMAT = "Common/dat/whats-new/v{0}{1}";
        private const string SHOWN_FLAG_FORMAT = "whats_new_shown_{0}";

        private IFlagMgr m_flagMgr;


        public GameVersionInfoProvider(IFlagMgr _flagMgr)
        {
            m_flagMgr = _flagMgr;
        }


        public bool ShouldShowInfoForVersion(string _version)
        {
            // The && short-circuits, so the flag is only read when a resource exists.
            return FileExistsForVersion(_version) && !m_flagMgr.GetFlag(GetFlagName(_version));
        }


        public string GetVersionInfo(string _version)
        {
            return LoadVersionInfo(_version);
        }


        public void OnWhatsNewShown(string _version)
        {
            m_flagMgr.SetFlagTrue(GetFlagName(_version));
        }


        private bool FileExistsForVersion(string _version)
        {
            bool byPlatform = PlatformSpecificFileExists(_version);

            if (byPlatform)
                return true;

            return GenericFileExists(_version);
        }


        private bool PlatformSpecificFileExists(string _version)
        {
            string fullPath = GetFullVersionPathByPlatform(NormalizeVersion(_version), SW.CurrentPlatformName);

            // Resources.Load returns null when no asset is found at the path, which serves as the
            // existence test; the loaded object is not kept.
            UnityEngine.Object obj = Resources.Load(fullPath);

            return obj != null;
        }


        private bool GenericFileExists(string _version)
        {
            string fullPath = GetFullVersionPathGeneric(NormalizeVersion(_version));

            UnityEngine.Object obj = Resources.Load(fullPath);

            return obj != null;
        }


        private string NormalizeVersion(string _version)
        {
            List<string> parts = StringUtils.Split(_version, '.', StringSplitOptions.RemoveEmptyEntries).ToList();

            IList<string> newParts = new List<string>();

            for (int i = 0; i < parts.Count; i++)
            {
                string part = parts[i];

                if (i > 2)
                {
                    // ignore 0s in the end of version line
                    if (Convert.ToInt16(part) == 0)
                        break;
                }

                newParts.Add(part);
            }

            return string.Join(".", newParts.ToArray());
        }


        private string LoadVersionInfo(string _version)
        {
            string fullPath;

            // Uses the same platform-first order as FileExistsForVersion, so the file that passed
            // the existence check is the one loaded.
            if (PlatformSpecificFileExists(_version))
            {
                // there's a platform-specific version - use it
                fullPath = GetFullVersionPathByPlatform(NormalizeVersion(_version), SW.CurrentPlatformName);
            }
            else
            {
                // no platform-specific versin configured - use generic one
                fullPath = GetFullVersionPathGeneric(NormalizeVersion(_version));
            }

            // If neither resource exists, asset is null, so this expects ShouldShowInfoForVersion
            // to have found a file first.
            TextAsset asset = Resources.Load<TextAsset>(fullPath);

            return asset.text;
        }


        private string GetFullVersionPathGeneric(string _version)
        {
            return string.Format(VER_FILE_PATH_FORMAT, _version, string.Empty);
        }


        private string GetFullVersionPathByPlatform(string _version, string _platformName)
        {
            return string.Format(VER_FILE_PATH_FORMAT, _version, "_" + _platformName);
        }


        private string GetFlagName(string _version)
        {
            return string.Format(SHOWN_FLAG_FORMAT, _version);
        }
    }
}
