/*
 * Base for serializable context data tied to a ResourceTrait. Subclasses supply the serialization
 * data, and the string constructor wraps the ID in a new ResourceTrait.
 */
namespace Brimenex.Resources
{
    using ValleRia.Serialization;

    public abstract class AbstractResourceContextInfo : ISerializable
    {
        private ResourceTrait m_trait;

        public abstract SerializationData GetSerializationData();

        public AbstractResourceContextInfo(ResourceTrait _trait)
        {
            m_trait = _trait;
        }

        public AbstractResourceContextInfo(string _traitID)
            : this(new ResourceTrait(_traitID))
        {
        }

        public ResourceTrait Trait
        {
            get
            {
                return m_trait;
            }

            set
            {
                m_trait = value;
            }
        }
    }
}
