/*
 * Stores arbitrary metadata objects under string ids. AddObject throws on a reused id rather than
 * overwriting. GetObject returns null for a missing id, and HasObject distinguishes that case from
 * a stored null.
 */
using ValleRia;
using System.Collections.Generic;
using ValleRia.Serialization;

namespace Brimenex.Resources{
    public class ResourceMetaCollection: ISerializable{
        private Dictionary<string, object> m_objects;

        public ResourceMetaCollection(){
            m_objects = new Dictionary<string, object>();
        }

        public void AddObject(string _id, object _obj){
            m_objects.Add(_id, _obj);
        }
        public object GetObject(string _id){
            if(m_objects.ContainsKey(_id)){
                return m_objects[_id];
            }
            return null;
        }
        public bool HasObject(string _id){
            return m_objects.ContainsKey(_id);
        }

        public SerializationData GetSerializationData(){
            return new SerializationData(m_objects);
        }
    }
}
