/*
 * Links a resource to an in-app purchase product ID, together with the resources it grants and any
 * it requires. Serialization writes the ID and the worth map, adding requirements only when there
 * are some, in the same layout as the buyable and valuable contexts.
 */
using System.Collections.Generic;
using ValleRia.Serialization;
using Brimenex.Resources;

namespace Brimenex.Content.Core
{
    public class IAPContext : AbstractResourceContextInfo
    {
        private string m_iapID;
        private ResourceCollection m_worth;
        private ResourceCollection m_requirements;

        public IAPContext(string _iapID, ResourceCollection _worth, ResourceCollection _requirements)
            : base(new ResourceTrait(ContextConsts.kTraitIAP))
        {
            m_iapID = _iapID;
            m_worth = _worth;
            m_requirements = _requirements;
        }

        /// <summary>
        /// Supplies an empty requirements collection; the three-argument constructor needs a
        /// non-null one because serialization calls IsEmpty on it.
        /// </summary>
        public IAPContext(string _iapID, ResourceCollection _worth)
            : this(_iapID, _worth, new ResourceCollection())
        {
        }

        public string IapID
        {
            get { return m_iapID; }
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
            // "iap_id" is written as the plain string, unlike the resource maps.
            Dictionary<string, object> data = new Dictionary<string, object>() { 
                { "iap_id", m_iapID }, 
                { "worth", ContextUtils.GetSerializedResourceCollection(m_worth) }
            };

            if (!m_requirements.IsEmpty())
            {
                data.Add("requirements", ContextUtils.GetSerializedResourceCollection(m_requirements));
            }

            return new SerializationData(data);
        }
    }
}
