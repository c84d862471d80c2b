using System.Collections;
using System.Collections.Generic;

using ValleRia.Serialization;

namespace Brimenex.State {
	/// <summary>
	/// A basic set of game resources. This set is loosely tied to the game.
	/// For example - 5*ID"Coin", 2*ID"Diamond".
	/// This basic state is sufficient for most types of games.
	/// </summary>
	public class BasicState : IResourceCollection, ISerializable {
		#region Const, Variables

		/// Serialization key for state resources
		protected const string StateKey = "state";

		/// <summary>
		/// All resources live here; this class only forwards to it and adds the serialization
		/// wrapper.
		/// </summary>
		private UserResourceCollection m_collection;

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor a basic state with default values (i.e. no resources).
		/// </summary>
		public BasicState() {
			m_collection = new UserResourceCollection();
		}

		/// <summary>
		/// Constructor a basic state from another state instance.
		/// </summary>
		/// <param name="_existingState">Existing state.</param>
		public BasicState(BasicState _existingState) {
			// A null source gives an empty state rather than an exception.
			if(_existingState != null) {
				m_collection = _existingState.m_collection.Clone();
			} else {
				m_collection = new UserResourceCollection();
			}
		}

		#endregion


		#region Resource Interface

		/// <summary>
		/// Add the resource. The resource will be added to a current resource pool
		/// If resource with given id existed, it will increment its value by resource.Count.
		/// If such a resource didn't exist, it will add it and assign the value.
		/// </summary>
		/// <param name="_snip">A resource snip consisting of ID and an amount</param>
		public void AddResource(UserResourceSnip _snip) {
			m_collection.AddResource(_snip);
		}

		/// <summary>
		/// Add all resources of the collection
		/// If resource with given id existed, it will increment its value by resource.Count.
		/// If such a resource didn't exist, it will add it and assign the value.
		/// </summary>
		/// <param name="_collection">A collection of resources</param>
		public void AddResources(IResourceCollection _collection) {
			// Each resource merges by name: counts add up and user data keys from the source
			// overwrite existing ones.
			foreach(string resourceName in _collection.GetAllResourceNames()) {
				AddResource(_collection.GetResource(resourceName));
			}
		}

		/// <summary>
		/// Updates the resource amount.
		/// </summary>
		/// <returns>The resource amount</returns>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_count">Amount</param>
		public int SetResourceCount(string _resourceName, int _count) {
			return m_collection.SetResourceCount(_resourceName, _count);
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
			return m_collection.AddResourceCount(_resourceName, _addCount);
		}

		/// <summary>
		/// Removes the resource.
		/// </summary>
		/// <returns><c>true</c>, if resource was removed, <c>false</c> otherwise.</returns>
		/// <param name="_resourceName">Resource name</param>
		public bool RemoveResource(string _resourceName) {
			return m_collection.RemoveResource(_resourceName);
		}

		/// <summary>
		/// Removes all resources.
		/// </summary>
		public void RemoveAllResources() {
			m_collection.RemoveAllResources();
		}

		/// <summary>
		/// Gets all resource names.
		/// </summary>
		/// <returns>Resource names</returns>
		public string[] GetResourceNames() {
			return m_collection.GetAllResourceNames();
		}

		/// <summary>
		/// Gets the resource UserResourceSnip (resource name and amount).
		/// </summary>
		/// <returns>The resource UserResourceSnip OR null</returns>
		/// <param name="_resourceName">Resource name</param>
		public UserResourceSnip GetResource(string _resourceName) {
			return m_collection.GetResource(_resourceName);
		}

		/// <summary>
		/// Returns true if a resource with given name exists and has a value greater than 0.
		/// </summary>
		/// <returns><c>true</c>, if resource existed and has a value > 0, <c>false</c> otherwise.</returns>
		/// <param name="_resourceName">Resource name</param>
		public bool HasResource(string _resourceName) {
			return m_collection.HasResource(_resourceName);
		}

		/// <summary>
		/// Returns true if a ALL resources in a given list exist and have value >0.
		/// </summary>
		/// <returns><c>true</c>, if all resources existed and had value > 0, <c>false</c> otherwise.</returns>
		/// <param name="_resourceNames">Resource names</param>
		public bool HasAllResources(IEnumerable<string> _resourceNames) {
			return m_collection.HasAllResources(_resourceNames);
		}

		/// <summary>
		/// Returns true if a ANY of a given list of resources exists and has value >0.
		/// </summary>
		/// <returns><c>true</c>, if any of the resources existed and had value > 0, <c>false</c> otherwise.</returns>
		/// <param name="_resourceNames">Resource names</param>
		public bool HasAnyResource(IEnumerable<string> _resourceNames) {
			return m_collection.HasAnyResource(_resourceNames);
		}

		/// <summary>
		/// Gets a resource amount by name
		/// </summary>
		/// <returns>The resource amount OR 0 if resource didn't exist</returns>
		/// <param name="_resourceName">Resource name</param>
		public int GetResourceCount(string _resourceName) {
			// A resource with count 0 or below counts as absent, so this returns 0 for it, the
			// same as for a missing name.
			if(HasResource(_resourceName)) {
				return m_collection.GetResource(_resourceName).Count;
			}

			return 0;
		}

		/// <summary>
		/// Returns true if collection is empty
		/// </summary>
		/// <returns><c>true</c> if collection is empty; otherwise, <c>false</c>.</returns>
		public bool IsEmpty() {
			return m_collection.IsEmpty();
		}

		#endregion


		#region Resource UserData Interface

		/// <summary>
		/// Sets some data on a resource, given resource exists.
		/// </summary>
		/// <returns><c>true</c>, if resource existed and data was set, <c>false</c> otherwise.</returns>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_dataKey">Data key</param>
		/// <param name="_value">Data value</param>
		public bool AddResourceUserData(string _resourceName, string _dataKey, object _value) {
			// User data can only be set on a resource whose count is above 0; a stored resource at
			// 0 or negative is refused.
			if(HasResource(_resourceName)) {
				UserResourceSnip resource = m_collection.GetResource(_resourceName);
				resource.AddUserData(_dataKey, _value);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Removes resource's data by key, given the resource exists and data exists.
		/// </summary>
		/// <returns><c>true</c>, if data was removed, <c>false</c> otherwise.</returns>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_dataKey">Data key</param>
		public bool RemoveResourceUserData(string _resourceName, string _dataKey) {
			// Same count-above-zero rule as above: data on a resource at 0 is neither removed nor
			// reported.
			if(HasResource(_resourceName)) {
				UserResourceSnip resource = m_collection.GetResource(_resourceName);
				return resource.RemoveUserData(_dataKey);
			}
			return false;
		}

		/// <summary>
		/// Gets the resource data by key, given the resource and data exists. Otherwise, returns null.
		/// </summary>
		/// <returns>The resource data OR null.</returns>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_dataKey">Data key</param>
		public object GetResourceUserData(string _resourceName, string _dataKey) {
			if(HasResource(_resourceName)) {
				UserResourceSnip resource = m_collection.GetResource(_resourceName);
				return resource.GetUserData(_dataKey);
			}
			return null;
		}

		/// <summary>
		/// Returns true if resource and resource data exist.
		/// </summary>
		/// <returns><c>true</c>, if resource existed and had data, <c>false</c> otherwise.</returns>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_dataKey">Data key</param>
		public bool HasResourceUserData(string _resourceName, string _dataKey) {
			if(HasResource(_resourceName)) {
				return m_collection.GetResource(_resourceName).HasUserData(_dataKey);
			}
			return false;
		}

		#endregion


		#region Getters

		/// <summary>
		/// Gets all resource names.
		/// </summary>
		/// <returns>Resource names.</returns>
		public string[] GetAllResourceNames() {
			return m_collection.GetAllResourceNames();
		}

		#endregion


		#region Clone

		/// <summary>
		/// Every resource is copied into a fresh snip, so changes to the clone's counts do not
		/// reach this state. User data values are not copied, only referenced.
		/// </summary>
		public virtual BasicState Clone() {
			BasicState clone = new BasicState();
			foreach(string resourceName in GetAllResourceNames()) {
				clone.AddResource(new UserResourceSnip(GetResource(resourceName)));
			}
			return clone;
		}
		#endregion


		#region Serialization, helpers

		/// <summary>
		/// Adds some additional data in the custom serialization
		/// </summary>
		/// <param name="_state">State.</param>
		protected virtual void tmp_AddCustomSerializationData(Dictionary<string, object> _state) {
			// Base class does not need to add anything. Override if needed.
		}

		public SerializationData GetSerializationData() {
			Dictionary<string, object> state = new Dictionary<string, object>();

			// Resources go under "state"; subclasses then add their own keys to the same
			// dictionary.
			state.Add(StateKey, m_collection.GetSerializationData().Data);

			// Let subclasses add their own data
			tmp_AddCustomSerializationData(state);

			return new SerializationData(state);
		}
		#endregion


		#region 'ToString()'
		public override string ToString() {
			return string.Format ("[BasicState Resources={0}]", m_collection);
		}
		#endregion


	}
}
