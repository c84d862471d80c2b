/*
 * Keeps one ResourceSnip per resource name and merges additions into existing entries. AddResource
 * stores a copy of a snip it has not seen, and otherwise adds the snip's count to the stored one.
 * SetResourceCount and AddResourceCount create missing entries on the fly. GetResource hands out
 * the stored snip itself, whereas AllResources returns copies.
 */
using System;
using ValleRia;
using Brimenex.Commands;
using System.Collections.Generic;
using Brimenex.Servercomm;
using System.Linq;
using ValleRia.Collections;

namespace Brimenex.Resources{
    public class ResourceCollection{
        /// <summary>
        /// Keyed by ResourceSnip.Name; key and stored name stay equal because a snip's Name has no
        /// setter.
        /// </summary>
        private Dictionary<string, ResourceSnip> m_resources;

        public ResourceCollection(){
            m_resources = new Dictionary<string, ResourceSnip>();
        }
        /// <summary>
        /// This constructor and the list one store the caller's snip objects themselves, and the
        /// list one throws on two snips with the same name.
        /// </summary>
        public ResourceCollection(ResourceSnip _snip){
            m_resources = new Dictionary<string, ResourceSnip>();
            m_resources.Add(_snip.Name, _snip);
        }
        public ResourceCollection(List<ResourceSnip> _snips){
            m_resources = new Dictionary<string, ResourceSnip>();
            foreach(ResourceSnip snip in _snips){
                m_resources.Add(snip.Name, snip);
            }
        }
        public ResourceCollection(string _resourceName, int _count) : this(new ResourceSnip(_resourceName, _count)){}

        public void RemoveAllResources(){
            m_resources.Clear();
        }

        /// <summary>
        /// Example: with gold at 5, adding a gold:3 snip gives gold:8 through
        /// ResourceSnip.AddCount. Adding silver:2 stores a new copy, so later edits to the passed
        /// snip do not reach the collection.
        /// </summary>
        public void AddResource(ResourceSnip _snip){
            ResourceSnip currentSnip = GetResource(_snip.Name);
            if(currentSnip == null){
                ResourceSnip newSnip = new ResourceSnip(_snip.Name, _snip.Count);
                m_resources.Add(newSnip.Name, newSnip);
            }
            else{
                currentSnip.AddCount(_snip);
            }
        }
        public bool RemoveResource(string _resourceName){
            return m_resources.Remove(_resourceName);
        }
        /// <summary>
        /// Returns _count in both branches, and a missing name is created with that count. Negative
        /// counts are stored as given.
        /// </summary>
        public int SetResourceCount(string _resourceName, int _count){
            ResourceSnip resource = GetResource(_resourceName);

            if(resource != null){
                resource.Count = _count;
                return _count;
            }
            else{
                ResourceSnip newResourceSnip = new ResourceSnip(_resourceName, _count);
                m_resources.Add(newResourceSnip.Name, newResourceSnip);
                return _count;
            }
        }
        /// <summary>
        /// Example: with gold at 5, adding 3 returns 8; with gold absent, adding 3 creates it at 3.
        /// A negative _addCount subtracts with no floor at zero.
        /// </summary>
        public int AddResourceCount(string _resourceName, int _addCount){
            ResourceSnip resource = GetResource(_resourceName);

            if(resource != null){
                resource.Count = resource.Count + _addCount;
                return resource.Count;
            }
            else{
                ResourceSnip newResourceSnip = new ResourceSnip(_resourceName, _addCount);
                m_resources.Add(newResourceSnip.Name, newResourceSnip);
                return newResourceSnip.Count;
            }
        }
        /// <summary>
        /// The names are taken as an array first, then each is merged by AddResource.
        /// </summary>
        public void AddResources(ResourceCollection _collection){
            string[] names = _collection.GetResourceNames();
            foreach(string name in names){
                AddResource(_collection.GetResource(name));
            }
        }

        public bool IsEmpty(){
            return m_resources.Count == 0;
        }
        /// <summary>
        /// Returns null for an unknown name; the returned snip is live, so setting its Count
        /// changes the collection.
        /// </summary>
        public ResourceSnip GetResource(string _resourceName){
            ResourceSnip value;
            return m_resources.TryGetValue(_resourceName, out value)
                ? value
                    : null;
        }
        public bool HasResource(string _resourceName){
            return GetResource(_resourceName) != null;
        }
        public string[] GetResourceNames(){
            return m_resources.Keys.ToArray();
        }
        /// <summary>
        /// Unknown names count as 0.
        /// </summary>
        public int GetResourceCount(string _resourceName){
            return HasResource(_resourceName)
                 ? GetResource(_resourceName).Count
                 : 0;
        }
        /// <summary>
        /// Copies each snip so callers cannot change stored counts through the list.
        /// </summary>
        public List<ResourceSnip> AllResources(){
            return m_resources.ToList().ConvertAll<ResourceSnip>(item => new ResourceSnip(item.Value));
        }

        public override string ToString () {
            return string.Format ("[ResourceCollection Resources={0}]", m_resources.ToList().ConvertAll<ResourceSnip>(item => item.Value).Dump(null));
        }
    }
}
