// Stand-in for the Facebook SDK: the signed-in user's token; there is none, since nobody signs in.
using System;

namespace Facebook.Unity
{
	public class AccessToken
	{
		private AccessToken()
		{
		}

		public static AccessToken CurrentAccessToken
		{
			get { return null; }
		}

		public string TokenString { get; private set; }
		public DateTime ExpirationTime { get; private set; }
		public string UserId { get; private set; }
	}
}
