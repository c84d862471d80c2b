using System;
using ValleRia;
using System.Linq;
using ValleRia.Serialization;
using System.Collections.Generic;

/**
 * Resource snip can be better read as ResourceSnippet so the calls
 * on a ResourceSnip object is more legible: snip.Name, snip.Count.
 *
 * A ResourceSnip is just a wrapper that contains some limited
 * information about a resource:
 *  1. the resource name (as a string)
 *  2. the count of the resource.
 */
namespace Brimenex.Resources{
    /// <summary>
    /// Only the count is serialized, because the name is expected to serve as the key in the
    /// surrounding data.
    /// </summary>
    public class ResourceSnip: IResource, ISerializable{
        private string m_resourceName;
        private int m_resourceCount;

        private const string CountKey = "count";

        public ResourceSnip(string _resourceName, int _count){
            m_resourceName = _resourceName;
            m_resourceCount = _count;
        }

        public ResourceSnip(ResourceSnip _snip){
            m_resourceName = _snip.Name;
            m_resourceCount = _snip.Count;
        }

        public string Name{
            get{
                return m_resourceName;
            }
        }
        public int Count{
            get{
                return m_resourceCount;
            }
            set{
                m_resourceCount = value;
            }
        }

        /// <summary>
        /// The sum is not checked, so it can go negative or overflow int.
        /// </summary>
        public void AddCount(int _count){
            Count = Count + _count;
        }

        /// <summary>
        /// Counts are merged only when the names match; if not, nothing changes and false is
        /// returned.
        /// </summary>
        public bool AddCount(ResourceSnip _snip){
            if(!_snip.HasSameNameAs(this)){
                return false;
            }

            AddCount(_snip.Count);
            return true;
        }

        /// <summary>
        /// Both the name and the count must match.
        /// </summary>
        public bool IsEqualTo(ResourceSnip _snip){
            return Name == _snip.Name && Count == _snip.Count;
        }

        public bool HasSameNameAs(IResource _resource){
            return Name == _resource.Name;
        }

        public virtual SerializationData GetSerializationData(){
            return new SerializationData(new Dictionary<string, object>(){
                { CountKey, Count }
			});
        }

        public override string ToString () {
            return string.Format ("[{0}: {1}]", Name, Count);
        }
    }
}
