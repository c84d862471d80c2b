/*
 * Picks the app's expiration policy from a fixed policy type; since CurrentPolicyType returns
 * NoExpiration, GetPolicy returns a NeverExpirePolicy.
 */
using System;
using ValleRia.Application.Expiration;

namespace ZENLALIA
{
	public static class ExpirationPolicyFactory
	{
		public static IExpirationPolicy GetPolicy()
		{
			switch ( CurrentPolicyType )
			{
			case ExpirationPolicyType.AlwaysExpired:
				return (new AlwaysExpiredPolicy());

			case ExpirationPolicyType.ExpireForBeta:
				DateTime betaEnds = new DateTime(2016, 4, 15);
				return (new DateExpirationPolicy(betaEnds));

			case ExpirationPolicyType.NoExpiration:
			// Any value without its own case also gets the never-expiring policy.
			default:
				return (new NeverExpirePolicy());
			}
		}

		private static ExpirationPolicyType CurrentPolicyType 
		{
			get
			{
				return ExpirationPolicyType.NoExpiration;
			}
		}

		private enum ExpirationPolicyType
		{
			NoExpiration,
			AlwaysExpired,
			ExpireForBeta
		}
	}
}
