/*
 * Policy chooser that ignores the cache state and always returns the one policy it was given.
 */
namespace  ValleRia.Cache
{
	public class ConstExpirationPolicyChooser : IExpirationPolicyChooser
	{
		private IExpirationPolicy m_policy;
		
		public ConstExpirationPolicyChooser(IExpirationPolicy _policy)
		{
			m_policy = _policy;
		}


		public IExpirationPolicy GetExpirationPolicy(ICacheState _state)
		{
			return m_policy;
		}
	}
}
