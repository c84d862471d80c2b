/*
 * Retry policy that counts failed displays against a limit; the count goes back to zero for each
 * new display attempt.
 */
namespace ValleRia.Ads
{
	public class MaxRetriesPolicy : IRetryPolicy
	{
		// Members
		private int m_maxRetries;
		private int m_retries;

		// Constructor
		public MaxRetriesPolicy ( int _maxRetries )
		{
			m_maxRetries = _maxRetries;
			m_retries = 0;
		}

		// public methods
		public bool ShouldRetry ( NetworkConfigForPlacement _config )
		{
			// With a limit of 2, this is true after 0, 1 and 2 failures and false after the third.
			return m_retries <= m_maxRetries;
		}

		public void HandleFailedAdDisplay( NetworkConfigForPlacement _config )
		{
			m_retries++;
		}

		public void ResetForNewDisplayAttempt ( NetworkConfigForPlacement _config )
		{
			m_retries = 0;
		}

		// accessors
		public int MaxRetries 
		{
			get { return m_maxRetries; }
			set { m_maxRetries = value; }
		}
	}
}
