/*
 * Maps each trait name to at most one context-info object and serializes as that map. A second
 * entry for the same trait name throws ArgumentException from Dictionary.Add, and lookups of
 * unknown names return null.
 */
using ValleRia;
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Serialization;

namespace Brimenex.Resources{
    public class ResourceContext: ISerializable{
        private Dictionary<string, AbstractResourceContextInfo> m_children;

        public ResourceContext(){
            m_children = new Dictionary<string, AbstractResourceContextInfo>();
        }

        public void addChild(AbstractResourceContextInfo _info){
            m_children.Add(_info.Trait.Name, _info);
        }
        public AbstractResourceContextInfo GetTraitInfo(string _trait){
            AbstractResourceContextInfo info;
            return m_children.TryGetValue(_trait, out info)
                 ? info
                 : null;
        }

        /// <summary>
        /// Passes the live dictionary to SerializationData, and JsonSerializer then expands each
        /// info object.
        /// </summary>
        public SerializationData GetSerializationData() {
            return new SerializationData(m_children);
        }

        public override string ToString () {
            return string.Format ("[ResourceContext Contexts={0}]", m_children.Dump(null));
        }
    }

}
