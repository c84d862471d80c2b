/*
 * Chooses an expiration policy by testing caller-supplied predicates against the cache state, in
 * the order they were added. The first predicate returning true wins, and null is returned when
 * none does or the list is empty.
 */
using System.Collections.Generic;


namespace  ValleRia.Cache
{
	public class FunctionExpirationPolicyChooser : IExpirationPolicyChooser
	{
		private List<Pair> m_functions;


		public FunctionExpirationPolicyChooser() : this(new List<Pair>())
		{
			
		}
		
		
		public FunctionExpirationPolicyChooser(List<Pair> _functions)
		{
			// Copies the list, so later changes to the caller's list do not affect this chooser.
			m_functions = new List<Pair>(_functions);
		}


		public IExpirationPolicy GetExpirationPolicy(ICacheState _state)
		{
			for (int i = 0; i < m_functions.Count; i++)
			{
				Pair pair = m_functions[i];
				if (pair.UsePolicy(_state))
				{
					return pair.Policy;
				}
			}
			return null;
		}
		
		
		public void AddFunction(Callback _usePolicy, IExpirationPolicy _policy)
		{
			m_functions.Add(new Pair(_usePolicy, _policy));
		}



		public struct Pair
		{
			public Callback UsePolicy;
			public IExpirationPolicy Policy;


			public Pair(Callback _usePolicy, IExpirationPolicy _policy)
			{
				UsePolicy = _usePolicy;
				Policy = _policy;
			}
		}


		public delegate bool Callback(ICacheState _state);
	}
}
