/*
 * Names two index values, GOOGLE_PLAY_INDEX as 0 and AMAZON_INDEX as 1.
 */
using ValleRia.Unity.Utils.System;

namespace ValleRia.Unity.Ads.Networks
{
	public static class CBConsts
	{
		public const int GOOGLE_PLAY_INDEX = 0;
		public const int AMAZON_INDEX = 1;
	}
}
