/*
 * Grants a feature when any of its providers grants it. Providers are checked in list order and
 * the loop stops at the first yes; with no providers, every feature is denied.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZENLALIA
{
    /**
     * Complex fine-grained feature access from multiple access providers.
     */
    public class CompositeFeatureAccessProvider : BasicFeatureAccessProvider
    {
        private IList<IFeatureAccessProvider> m_providers;

        public CompositeFeatureAccessProvider(IList<IFeatureAccessProvider> _providers)
        {
            m_providers = _providers;
        }

        /// <summary>
        /// ToList copies the arguments into a growable List, so AddProvider can append to it later.
        /// </summary>
        public CompositeFeatureAccessProvider(params IFeatureAccessProvider[] _providers)
            : this(_providers.ToList())
        {

        }

        public CompositeFeatureAccessProvider()
            : this(new List<IFeatureAccessProvider>())
        {
            
        }

        /// <summary>
        /// A provider added here takes part in every later check, after the existing ones.
        /// </summary>
        public void AddProvider(IFeatureAccessProvider _provider)
        {
            m_providers.Add(_provider);
        }

        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            foreach (var provider in m_providers)
            {
                if (provider.IsFeatureAccessible(_feature))
                    return true;
            }

            return false;
        }
    }
}
