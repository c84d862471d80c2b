/*
 * Platform detector whose answers are hard-coded: it always reports Android as the platform and
 * Google Play as the store market.
 */
namespace ValleRia.Application
{
	public class MacroPlatformDetector : AbstractPlatformDetector
	{
		public MacroPlatformDetector()
		{}

		public override PlatformConsts.Platform GetCurrentPlatform()
		{
			return PlatformConsts.Platform.ANDROID;
		}

		public override PlatformConsts.PlatformMarket GetCurrentPlatformMarket()
		{
			return PlatformConsts.PlatformMarket.GOOGLE_PLAY;
		}
	}
}
