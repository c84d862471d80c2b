/*
 * Base for platform detectors. Subclasses report the current platform and market, and the two name
 * methods turn those values into strings through PlatformConsts.
 */
namespace ValleRia.Application
{
	/// <summary>
	/// Provides a base for platform detection.
	/// </summary>
	public abstract class AbstractPlatformDetector : IPlatformDetector
	{
		protected AbstractPlatformDetector ()
		{
		}

		public abstract PlatformConsts.Platform GetCurrentPlatform ();

		public abstract PlatformConsts.PlatformMarket GetCurrentPlatformMarket ();

		public string GetCurrentPlatformName ()
		{
			return PlatformConsts.GetPlatformName(GetCurrentPlatform());
		}

		public string GetCurrentPlatformMarketName ()
		{
			return PlatformConsts.GetPlatformMarketName(GetCurrentPlatformMarket());
		}
	}
}
