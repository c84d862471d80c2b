/*
 * Names the four sign-in method keys and lists them in a fixed preferred order: facebook, google,
 * game_center, then cloud.
 */
using System;
using System.Collections.Generic;
using Brimenex.Core;

namespace ZENLALIA
{
	public static class ZENLALIAAuthHelper
	{
		public const string AUTH_CLOUD = "cloud";

		public const string AUTH_FACEBOOK = "facebook";

		public const string AUTH_GAMECENTER = "game_center";

		public const string AUTH_GOOGLE = "google";

		public static IList<string> GetAuthMethodsByPriority()
		{
			// A new list is built on each call, so callers may change it without affecting others.
			return new List<String>(){ AUTH_FACEBOOK, AUTH_GOOGLE, AUTH_GAMECENTER, AUTH_CLOUD };
		}
	}
}
