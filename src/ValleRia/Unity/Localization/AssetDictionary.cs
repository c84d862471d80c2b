/*
 * Stores localized assets by their ID. Adding an asset with an ID that is already present replaces
 * it, removing an absent ID does nothing, and reading an absent ID returns null instead of
 * throwing.
 */
using System.Collections.Generic;
using ValleRia.Localization;

namespace ValleRia.Unity.Localization
{
    public class AssetDictionary : IAssetDictionary
    {
        private Dictionary<string, LocalizedAsset> m_assets;


        public AssetDictionary()
        {
            m_assets = new Dictionary<string, LocalizedAsset>();
        }

        public void AddAsset(LocalizedAsset _asset)
        {
            m_assets[_asset.ID] = _asset;
        }

        public void RemoveAsset(string _id)
        {
            m_assets.Remove(_id);
        }

        public LocalizedAsset GetAsset(string _id)
        {
            LocalizedAsset asset;
            if (!m_assets.TryGetValue(_id, out asset))
            {
                return null;
            }
            return asset;
        }
    }
}
