/*
 * In Global mode the asset registered for the given type is used, and in any other mode the one
 * registered under m_customSelectorID is used. That asset's selector then picks the version for
 * the language.
 */
using ValleRia.Localization;

namespace ValleRia.Unity.Localization
{
    public abstract class AbstractUIAssetSelector : AbstractUIScript
    {
        public UIAssetSelectorType m_selectorType;
        public string m_customSelectorID;


        protected T GetAsset<T>(AssetType _type, string _lang) where T : UnityEngine.Object
        {
            try
            {
                if (m_selectorType == UIAssetSelectorType.Global)
                {
                    return AssetLocalizer.GetGlobalAsset(_type).Selector.GetAsset<T>(_lang);
                }
                else
                {
                    return AssetLocalizer.GetAsset(m_customSelectorID).Selector.GetAsset<T>(_lang);
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
