/*
 * Expiration policy that delegates to a per-key policy, falling back to a default policy for keys
 * without one. Every constructor starts from the default, then registers keys individually, as
 * key-policy pairs, or as groups of keys sharing one policy.
 */
using System.Collections.Generic;

using ValleRia.Utils;


namespace  ValleRia.Cache
{
	public class KeyBasedExpiration : IExpirationPolicy {

		private IExpirationPolicy m_defaultPolicy;
		private IDictionary<string, IExpirationPolicy> m_policies;


		public KeyBasedExpiration(IExpirationPolicy _defaultPolicy)
		{
			Init(_defaultPolicy);
		}


		public KeyBasedExpiration(IExpirationPolicy _defaultPolicy, IEnumerable<IPair<string, IExpirationPolicy>> _policies) : this(_defaultPolicy)
		{
			foreach (IPair<string,IExpirationPolicy> pair in _policies)
				AddPolicy(pair.First, pair.Second);
		}


		public KeyBasedExpiration(IExpirationPolicy _defaultPolicy, IEnumerable<string> _specialKeys, IExpirationPolicy _specialPolicy) : this(_defaultPolicy)
		{
			foreach (string key in _specialKeys)
				AddPolicy(key, _specialPolicy);
		}


		/// <summary>
		/// Wraps the single key in a list and reuses the multi-key constructor.
		/// </summary>
		public KeyBasedExpiration(IExpirationPolicy _defaultPolicy, string _specialKey, IExpirationPolicy _specialPolicy) : this(_defaultPolicy, new List<string>(){ _specialKey}, _specialPolicy)
		{}
		


		public KeyBasedExpiration(IExpirationPolicy _defaultPolicy, IEnumerable<IPair<IEnumerable<string>,IExpirationPolicy>> _policies) : this(_defaultPolicy)
		{
			foreach (IPair<IEnumerable<string>,IExpirationPolicy> pair in _policies)
				AddPolicy(pair.First, pair.Second);
		}


		private void Init(IExpirationPolicy _defaultPolicy)
		{
			m_defaultPolicy = _defaultPolicy;
			m_policies = new Dictionary<string, IExpirationPolicy>();
		}

		
		public void AddPolicy(IEnumerable<string> _keys, IExpirationPolicy _policy)
		{
			foreach (string key in _keys)
			{
				AddPolicy(key, _policy);
			}
		}
		

		/// <summary>
		/// Replaces any policy already registered for the key, so when a key appears more than once
		/// across the constructor inputs, the last registration wins.
		/// </summary>
		public void AddPolicy(string _key, IExpirationPolicy _policy)
		{
			m_policies[_key] = _policy;
		}

			
		//IExpirationPolicy
		public bool IsValid(CacheEntry _entry)
		{
			return GetPolicy(_entry.Key).IsValid(_entry);
		}


		//IExpirationPolicy
		public bool ShouldDelete(CacheEntry _entry)
		{
			return GetPolicy(_entry.Key).ShouldDelete(_entry);
		}


		/// <summary>
		/// Exact, case-sensitive match on the whole entry key under the dictionary's default string
		/// comparison. For example, a policy for "config" does not cover "config/extra".
		/// </summary>
		private IExpirationPolicy GetPolicy(string _key)
		{
			IExpirationPolicy policy;
			if (!m_policies.TryGetValue(_key, out policy))
			{
				return m_defaultPolicy;
			}
			return policy;
		}
	}
}
