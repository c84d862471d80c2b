using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ValleRia.Collections;
using ValleRia.Serialization;

using Brimenex.Resources;

namespace Brimenex.State {
	/// <summary>
	/// A single resource with the count, 
	/// e.g. ID1 Coin
	/// Include associated key-value user data
	/// </summary>
	public class UserResourceSnip : ResourceSnip {

		#region Constants, Variables
		/// <summary>
		/// Serialization key for the user data added next to the base snip fields.
		/// </summary>
		private const string UserDataKey = "user_data";

		/// User Data in addition to ResourceSnip.
		/// e.g. a timestamp when a resource was activated (i.e. bullets)
		private Dictionary<string, object> m_userData;

		#endregion


		#region Constructors

		/// <summary>
		/// Basic constructor
		/// </summary>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_count">Resource count</param>
		public UserResourceSnip(string _resourceName, int _count) : this (_resourceName, _count, new Dictionary<string, object>()) {
			// Nothing to be done.
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="_resource">Resource to copy</param>
		public UserResourceSnip(UserResourceSnip _resource) : this(_resource.Name, _resource.Count, new Dictionary<string, object>(_resource.GetUserData())) {
			// Nothing to be done.
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="_resource">Resource to copy</param>
		public UserResourceSnip(ResourceSnip _resource) : this(_resource.Name, _resource.Count) {
			// Nothing to be done.
		}

		/// <summary>
		/// Initialize a resource with a value (e.g. current level of a power up).
		/// </summary>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_count">Resource count</param>
		/// <param name="_dataKey">Data key</param>
		/// <param name="_dataValue">Data value</param>
		public UserResourceSnip(string _resourceName, int _count, string _dataKey, object _dataValue) : 
		this(_resourceName, _count, new Dictionary<string, object>{{_dataKey, _dataValue}}) {
			// Nothing to be done.
		}

		/// <summary>
		/// Initialize a resource with a value (e.g. current level of a power up).
		/// </summary>
		/// <param name="_resourceName">Resource name</param>
		/// <param name="_count">Resource count</param>
		/// <param name="_userData">Data values</param>
		public UserResourceSnip(string _resourceName, int _count, Dictionary<string, object> _userData) : 
		base(_resourceName, _count) {
			m_userData = _userData;
		}
		#endregion


		#region User Data Interface

		/// <summary>
		/// Set a data entry for a key.
		/// </summary>
		/// <param name="_key">Data key</param>
		/// <param name="_value">Data value</param>
		public void AddUserData(string _key, object _value) {
			// Overwrites an existing key instead of throwing.
			m_userData[_key] = _value;
		}

		/// <summary>
		/// Removes a data entry (key-value pair) for a given key.
		/// </summary>
		/// <returns><c>true</c>, if user data entry was removed, <c>false</c> otherwise.</returns>
		/// <param name="_key">Data key</param>
		public bool RemoveUserData(string _key) {
			return m_userData.Remove(_key);
		}

		/// <summary>
		/// Gets the data value for a given key
		/// </summary>
		/// <returns>Data value OR null</returns>
		/// <param name="_dataKey">Data key</param>
		public object GetUserData(string _dataKey) {
			// A missing key gives null, which cannot be told apart from a key stored with a null
			// value; use HasUserData for that.
			object dataValue = null;
			if(!m_userData.TryGetValue(_dataKey, out dataValue)) {
				return null;
			}
			return dataValue;
		}

		/// <summary>
		/// Check if a given data key-value pair exists 
		/// </summary>
		/// <returns><c>true</c>, if a pair with the key exists, <c>false</c> otherwise.</returns>
		/// <param name="_dataKey">Data key</param>
		public bool HasUserData(string _dataKey) {
			return m_userData.ContainsKey(_dataKey);
		}

		/// <summary>
		/// Gets the user data keys.
		/// </summary>
		/// <returns>A list of data keys</returns>
		public IEnumerable<String> GetUserDataKeys(){
			return m_userData.Keys.AsEnumerable();
		}

		/// <summary>
		/// Gets the user data as a dictionary.
		/// </summary>
		/// <returns>User data.</returns>
		internal Dictionary<string, object> GetUserData() {
			return m_userData;
		}
		#endregion


		#region Serialization, helpers
		public override SerializationData GetSerializationData() {
			IDictionary data = base.GetSerializationData().Data as IDictionary;
			// Add throws if the base data already holds "user_data".
			data.Add(UserDataKey, m_userData);

			return new SerializationData(data);
		}
		#endregion


		#region 'ToString()'
		public override string ToString() {
			return string.Format("[UserResourceSnip Resources: {0}, UserData:{1}]", base.ToString(), m_userData.Dump());
		}
		#endregion


	}
}
