/*
 * Chooses an expiration policy from the cache state. Each policy is registered with a list of flag
 * names, and the first registration, in insertion order, whose flags are all true in the state is
 * used. Null is returned when nothing matches.
 */
using System.Collections.Generic;


namespace  ValleRia.Cache
{
	/**
	 *  Uses ICacheState to choose among provided IExpirationPolicies
	 */

	public class StatemapExpirationPolicyChooser : IExpirationPolicyChooser
	{
		private List<ConditionsPolicyPair> m_conditions = null;
		public StatemapExpirationPolicyChooser() : this(new List<ConditionsPolicyPair>())
		{
		}

		/// <summary>
		/// An empty condition list matches every state, so registering it last gives a fallback
		/// policy.
		/// </summary>
		public static List<string> EmptyConditions
		{
			get { return new List<string>(); }
		}

		public StatemapExpirationPolicyChooser(List<ConditionsPolicyPair> _conditions)
		{
			m_conditions = new List<ConditionsPolicyPair>(_conditions);
		}


		public IExpirationPolicy GetExpirationPolicy(ICacheState _state)
		{
			for (int i = 0; i < m_conditions.Count; i++)
			{
				var condPolicy = m_conditions[i];

				bool usePolicy = true;
				foreach (var condition in condPolicy.Conditions)
				{
					// Once a flag is false, the && skips the remaining state lookups for this
					// registration. Example: conditions ["offline", "stale"] with only offline set
					// give false, so the next registration is tried.
					usePolicy = usePolicy && _state[condition];
				}

				if (usePolicy)
				{
					return condPolicy.Policy;
				}
			}
			return null;
		}


		/// <summary>
		/// Returns this so registrations can be chained; later registrations are checked after
		/// earlier ones.
		/// </summary>
		public StatemapExpirationPolicyChooser AddConditions(List<string> _conditions, IExpirationPolicy _policy)
		{
			m_conditions.Add(new ConditionsPolicyPair(_conditions, _policy));
			return this;
		}


		public StatemapExpirationPolicyChooser AddConditions(string _condition1, IExpirationPolicy _policy)
		{
			return AddConditions(new List<string>(){_condition1}, _policy);
		}


		public StatemapExpirationPolicyChooser AddConditions(string _condition1, string _condition2, IExpirationPolicy _policy)
		{
			return AddConditions(new List<string>(){_condition1, _condition2}, _policy);
		}


		public StatemapExpirationPolicyChooser AddConditions(string _condition1, string _condition2, string _condition3, IExpirationPolicy _policy)
		{
			return AddConditions(new List<string>(){_condition1, _condition2, _condition3, }, _policy);
		}


		public class ConditionsPolicyPair
		{
			public List<string> Conditions;
			public IExpirationPolicy Policy;


			public ConditionsPolicyPair(List<string> _conditions, IExpirationPolicy _policy)
			{
				Conditions = new List<string>(_conditions);
				Policy = _policy;
			}
		}
	}
}
