/*
 * Describes what a buyable resource costs, what it grants and what the buyer must already hold,
 * and writes these as name-to-count maps for serialization. BuyRule reads Cost, Worth and
 * Requirements when it executes a "buy" transaction.
 */
using System.Collections.Generic;
using Brimenex.Resources;
using ValleRia.Serialization;

namespace Brimenex.Content.Core
{
    public class BuyableContext : AbstractResourceContextInfo
    {
        private ResourceCollection m_cost;
        private ResourceCollection m_worth;
        private ResourceCollection m_requirements;

        public BuyableContext(ResourceCollection _cost, ResourceCollection _worth, ResourceCollection _requirements)
            : base(new ResourceTrait(ContextConsts.kTraitBuyable))
        {
            m_cost = _cost;
            m_worth = _worth;
            m_requirements = _requirements;
        }

        /// <summary>
        /// Passes an empty requirements collection, so GetSerializationData can call IsEmpty on it
        /// and leave the "requirements" key out.
        /// </summary>
        public BuyableContext(ResourceCollection _cost, ResourceCollection _worth)
            : this(_cost, _worth, new ResourceCollection())
        {
        }

        /// <summary>
        /// Wraps one snip each for cost and worth; a cost snip of 100 coins, for example, becomes a
        /// one-entry collection, and requirements end up empty.
        /// </summary>
        public BuyableContext(ResourceSnip _cost, ResourceSnip _worth)
            : this(new ResourceCollection(_cost), new ResourceCollection(_worth))
        {
        }

        public ResourceCollection Cost
        {
            get { return m_cost; }
        }

        public ResourceCollection Worth
        {
            get { return m_worth; }
        }

        public ResourceCollection Requirements
        {
            get { return m_requirements; }
        }

        public override SerializationData GetSerializationData()
        {
            Dictionary<string, object> data = new Dictionary<string, object>() { 
                { "cost", ContextUtils.GetSerializedResourceCollection(m_cost) }, 
                { "worth", ContextUtils.GetSerializedResourceCollection(m_worth) }
            };

            // Cost and worth are written even when empty, but requirements appear only when there
            // is at least one.
            if (!m_requirements.IsEmpty())
            {
                data.Add("requirements", ContextUtils.GetSerializedResourceCollection(m_requirements));
            }

            return new SerializationData(data);
        }
    }
}
