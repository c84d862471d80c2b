/*
 * Time-based expiration, measured from an entry's SavedAt against the current local clock. An
 * entry is usable while younger than the usage span and deletable once older than the retention
 * span. Example: spans of 5 and 60 minutes leave a 10-minute-old entry invalid but kept.
 */
using System;

namespace  ValleRia.Cache
{
	public class DurationExpiration : IExpirationPolicy
	{
		private TimeSpan m_usageDuration;
		private TimeSpan m_retentionDuration;

		public DurationExpiration(TimeSpan _dur) : this(_dur, _dur)
		{
		}

		public DurationExpiration(TimeSpan _usageDur, TimeSpan _keepingDur)
		{
			m_usageDuration = _usageDur;
			m_retentionDuration = _keepingDur;
		}


		//IExpirationPolicy
		public bool IsValid(CacheEntry _entry)
		{
            var elapsed = TimeSpan.FromTicks(DateTime.Now.Ticks - _entry.SavedAt.Ticks);
			return elapsed < m_usageDuration;
		}


		//IExpirationPolicy
		public bool ShouldDelete(CacheEntry _entry)
		{
            var elapsed = TimeSpan.FromTicks(DateTime.Now.Ticks - _entry.SavedAt.Ticks);
			return elapsed > m_retentionDuration;
		}
	}
}
