namespace ValleRia.Ads
{
	/// <summary>
	/// Wraps MaxRetriesPolicy with the limit set to the number of networks on the placement, so
	/// every network can be tried once.
	/// </summary>
	public class AllNetworksPolicy : IRetryPolicy
	{
		// Members
		private MaxRetriesPolicy m_decoratedPolicy;

		// Constructor
		public AllNetworksPolicy ()
		{
			m_decoratedPolicy = new MaxRetriesPolicy ( 1 ); // this parameter will be out of date as soon as I reset for a new display attempt, which is perfectly fine.
		}

		public bool ShouldRetry ( NetworkConfigForPlacement _config )
		{
			return m_decoratedPolicy.ShouldRetry ( _config );
		}

		public void HandleFailedAdDisplay(NetworkConfigForPlacement _config)
		{
			m_decoratedPolicy.HandleFailedAdDisplay (_config);
		}

		public void ResetForNewDisplayAttempt (  NetworkConfigForPlacement _config )
		{
			// Must run before the inner reset. It reads the placement's network count at each new
			// attempt, so networks added later are counted.
			m_decoratedPolicy.MaxRetries = _config.Placement.AllNetConfigs.Count; // now we're sure we check out all networks of this placement
			m_decoratedPolicy.ResetForNewDisplayAttempt (_config);
		}
	}
}
