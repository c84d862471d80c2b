using ValleRia.Logging;
using ValleRia.Unity.Localization;


namespace ValleRia.Localization
{
    /// <summary>
    /// Pairs an id with the selector that chooses the per-language object; both are fixed once
    /// constructed.
    /// </summary>
    public class LocalizedAsset
    {        
        private string m_id;
        private IAssetSelector m_selector;


        public LocalizedAsset(string _id, IAssetSelector _selector)
        {               
            m_id = _id;
            m_selector = _selector;
        }

        public string ID
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// Gets the asset selector associated to this asset.
        /// Using the asset's selector, the specific asset
        /// for the different languages can be easily managed.
        /// </summary>
        /// <value>The selector.</value>
        public IAssetSelector Selector
        {
            get
            {
                return m_selector;
            }
        }
    }
}
