/*
 * A named label attached to a resource; GameResource compares traits by this name alone. It
 * serializes as its bare name string, so a list of traits becomes a list of strings in JSON.
 */
using ValleRia.Serialization;

/**
 * A resource trait adds a "meaning" to the resource.
 */
namespace Brimenex.Resources{
    public class ResourceTrait: ISerializable{
        private string m_name;

        public ResourceTrait(string _name){
            m_name = _name;
        }
        /// <summary>
        /// GameResource.AllTraits uses this copy constructor so returned traits are independent of
        /// stored ones.
        /// </summary>
        public ResourceTrait(ResourceTrait _trait){
            m_name = _trait.Name;
        }

        public string Name{
            get{
                return m_name;
            }
            set{
                m_name = value;
            }
        }

        public SerializationData GetSerializationData(){
            return new SerializationData(m_name);
        }

        public override string ToString () {
            return string.Format ("[ResourceTrait: Name={0}]", Name);
        }
    }

}
