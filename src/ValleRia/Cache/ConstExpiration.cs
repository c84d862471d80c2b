/*
 * Expiration policy with fixed answers that ignore the entry. The one-argument constructor ties
 * both answers together: true gives valid and retained, false gives invalid and deleted at the
 * next lookup.
 */
namespace  ValleRia.Cache
{
	public class ConstExpiration : IExpirationPolicy
	{
		private bool m_validForUse;
		private bool m_retainEntry;
		
		public ConstExpiration(bool _validForUse, bool _retainEntry)
		{
			m_validForUse = _validForUse;
			m_retainEntry = _retainEntry;
		}


		public ConstExpiration(bool _valid)
		{
			m_validForUse = _valid;
			m_retainEntry = _valid;
		}
		

		//IExpirationPolicy
		public bool IsValid(CacheEntry _entry)
		{
			return m_validForUse;
		}


		//IExpirationPolicy
		public bool ShouldDelete(CacheEntry _entry)
		{
			return !m_retainEntry;
		}
	}
}
