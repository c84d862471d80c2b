using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ValleRia.Collections;
using ValleRia.Serialization;
using ValleRia.Utils.Date;

namespace Brimenex.State {
	/// <summary>
	/// A set of resources that can belong to a user.
	/// The main difference with this collection (vs. ResourceCollection) is that resources
	/// are associated with a key-value pair userData
	/// </summary>
	public class UserResourceCollection : IResourceCollection, ISerializable {
		#region Variables

		/// Map of resource ID -> resource
		private Dictionary<string, UserResourceSnip> m_resources;

		#endregion


		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public UserResourceCollection() {
			m_resources = new Dictionary<string, UserResourceSnip>();
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="_collection">Collection to copy</param>
		public UserResourceCollection(UserResourceCollection _collection) : this() {
			AddResources(_collection);
		}
		#endregion


		#region Resource Interface
		/// <summary>
		/// Add the resource. The resource will be added to a current resource pool
		/// If resource with given id existed, it will increment its value by resource.Count.
		/// If such a resource didn't exist, it will add it and assign the value.
		/// </summary>
		/// <param name="_snip">Resource to add.</param>
		public void AddResource(UserResourceSnip _snip) {
			// A new name gets a copy of the snip with its own user data dictionary, so later
			// changes to the caller's snip do not reach the collection.
			UserResourceSnip resource = GetResource(_snip.Name);
			if(resource == null) {
				UserResourceSnip resourceCopy = new UserResourceSnip(
					_snip.Name,
					_snip.Count,
					new Dictionary<string, object>(_snip.GetUserData())
				);
				m_resources.Add(resourceCopy.Name, resourceCopy);
			} else {
				// Increment resource count
				resource.AddCount(_snip);

				// Increment/add user data
				foreach(KeyValuePair<string, object> pair in _snip.GetUserData()) {
					// if key exists, remove it
					if(resource.HasUserData(pair.Key)) {
						// Remove then add leaves the same result as a plain overwrite: the
						// incoming value wins for each key, and keys only in the stored snip are
						// kept.
						resource.RemoveUserData(pair.Key);
					}
					resource.AddUserData(pair.Key, pair.Value);
				}
			}
		}

		/// <summary>
		/// Add all resources of the collection
		/// If resource with given id existed, it will increment its value by resource.Count.
		/// If such a resource didn't exist, it will add it and assign the value.
		/// </summary>
		/// <param name="_collection">Collection.</param>
		public void AddResources(IResourceCollection _collection) {
			foreach(string resourceName in _collection.GetAllResourceNames()) {
				AddResource(_collection.GetResource(resourceName));
			}
		}

		/// <summary>
		/// Removes the resource.
		/// </summary>
		/// <returns><c>true</c>, if resource was removed, <c>false</c> otherwise.</returns>
		/// <param name="_resourceName">Resource name.</param>
		public bool RemoveResource(string _resourceName) {
			// Removes the entry whatever its count; returns false when the name is missing.
			return m_resources.Remove(_resourceName);
		}

		/// <summary>
		/// Removes all resources.
		/// </summary>
		public void RemoveAllResources() {
			m_resources.Clear();
		}

		/// <summary>
		/// Updates the resource amount.
		/// </summary>
		/// <returns>The resource amount.</returns>
		/// <param name="_resourceName">Resource name.</param>
		/// <param name="_count">Amount.</param>
		public int SetResourceCount(string _resourceName, int _count) {
			UserResourceSnip resource = GetResource(_resourceName);
			if(resource != null) {
				// Any value is accepted, including 0 and negative; the entry stays and HasResource
				// treats it as absent.
				resource.Count = _count;
				return _count;
			} else {
				// A missing name is created even when the count is 0, unlike AddResourceCount.
				UserResourceSnip resourceCopy = new UserResourceSnip(_resourceName, _count);
				m_resources.Add(resourceCopy.Name, resourceCopy);
				return _count;
			}
		}

		/// <summary>
		/// Add a value to a resource amount (can be negative).
		/// Returns a new value for a resource value.
		/// If a resource didn't exist and _addCount != 0, a resource will be created.
		/// If a resource didn't exist and _addCount == 0, this method doesn't do anything.
		/// </summary>
		/// <returns>A new resource value OR 0 if nothing was done</returns>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_addCount">The value to add</param>
		public int AddResourceCount(string _resourceName, int _addCount) {
			UserResourceSnip resource = GetResource(_resourceName);
			if(resource != null) {
				// Counts are plain ints with no clamping, so going below 0 is kept, e.g. 3 + (-5)
				// gives -2.
				resource.Count += _addCount;
				return resource.Count;
			} else {
				// No entry is created for a zero change on a missing name, so 0 is returned
				// without touching the map.
				if(_addCount == 0) {
					return 0;
				}

				UserResourceSnip resourceCopy = new UserResourceSnip (_resourceName, _addCount);
				m_resources.Add (resourceCopy.Name, resourceCopy);
				return resourceCopy.Count;
			}
		}

		/// <summary>
		/// Add all resources of the collection
		/// If resource with given id existed, it will increment its value by resource.Count.
		/// If such a resource didn't exist, it will add it and assign the value.
		/// </summary>
		/// <param name="_collection">Collection.</param>
		public void AddResources(UserResourceCollection _collection) {
			// Names are copied to an array first, so passing this same collection does not change
			// the map while enumerating it; each count then doubles, e.g. 4 becomes 8.
			string[] resources = _collection.GetAllResourceNames();
			foreach(string resourceName in resources) {
				AddResource(_collection.GetResource(resourceName));
			}
		}

		/// <summary>
		/// Returns true if collection is empty
		/// </summary>
		/// <returns><c>true</c> if collection is empty; otherwise, <c>false</c>.</returns>
		public bool IsEmpty() {
			return (m_resources.Count == 0);
		}
		#endregion


		#region AssetCollection Interface
		/// <summary>
		/// Gets the resource UserResourceSnip (resource name and amount).
		/// </summary>
		/// <returns>The resource.</returns>
		/// <param name="_resourceName">Resource name.</param>
		public UserResourceSnip GetResource(string _resourceName) {
			UserResourceSnip resource = null;
			// A missing name returns null rather than throwing; a null name throws from the
			// dictionary.
			if(!m_resources.TryGetValue(_resourceName, out resource)) {
				return null;
			}
			return resource;
		}


		/// <summary>
		/// Returns true if a resource with given name exists and has a value greater than 0.
		/// </summary>
		/// <returns><c>true</c>, if resource existed and has a value > 0, <c>false</c> otherwise.</returns>
		/// <param name="_resourceName">Resource name.</param>
		public bool HasResource(string _resourceName) {
			UserResourceSnip resource = GetResource(_resourceName);
			// Existence alone is not enough; the count must be above 0.
			return (resource != null && resource.Count > 0);
		}

		/// <summary>
		/// Returns true if a ALL resources in a given list exist and have value >0.
		/// </summary>
		/// <returns><c>true</c>, if all resources existed and had value > 0, <c>false</c> otherwise.</returns>
		/// <param name="_resourceNames">Resource names.</param>
		public bool HasAllResources(IEnumerable<string> _resourceNames) {
			// An empty list gives true.
			foreach(string resourceName in _resourceNames) {
				if(!HasResource(resourceName)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true if a ANY of a given list of resources exists and has value >0.
		/// </summary>
		/// <returns><c>true</c>, if any of the resources existed and had value > 0, <c>false</c> otherwise.</returns>
		/// <param name="_resourceNames">Resource names.</param>
		public bool HasAnyResource(IEnumerable<string> _resourceNames) {
			// An empty list gives false.
			foreach(string resourceName in _resourceNames) {
				if(HasResource(resourceName)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets all resource names.
		/// </summary>
		/// <returns>Resource names.</returns>
		public string[] GetAllResourceNames() {
			// A copied array, so callers can add or remove resources while looping over it.
			return m_resources.Keys.ToArray();
		}

		/// <summary>
		/// Gets a resource amount by name
		/// </summary>
		/// <returns>The resource amount OR 0 if resource didn't exist.</returns>
		/// <param name="_resourceName">Resource name.</param>
		public int GetResourceCount(string _resourceName) {
			if(HasResource(_resourceName)) {
				return GetResource(_resourceName).Count;
			}

			return 0;
		}
		#endregion


		#region Clone
		public UserResourceCollection Clone() {
			// Counts and user data dictionaries are copied; the user data values themselves are
			// shared.
			return new UserResourceCollection(this);
		}
		#endregion


		#region Serialization, helpers
		public SerializationData GetSerializationData() {
			// Serializes the live dictionary of snips, not a snapshot.
			return new SerializationData(m_resources);
		}
		#endregion


		#region 'ToString()'
		public override string ToString() {
			return string.Format ("[UserResourceCollection Resources={0}]", m_resources.Dump());
		}
		#endregion
	}
}
