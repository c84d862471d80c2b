/*
 * Platform detector that reports whatever platform and store market it was constructed with, so a
 * fixed pair can stand wherever an AbstractPlatformDetector is expected.
 */
namespace ValleRia.Application
{
	public class ConstPlatform : AbstractPlatformDetector
	{
		private PlatformConsts.Platform m_platform;
		private PlatformConsts.PlatformMarket m_market;
		

		public ConstPlatform(PlatformConsts.Platform _platform, PlatformConsts.PlatformMarket _market)
		{
			m_platform = _platform;
			m_market   = _market;
		}


		public override PlatformConsts.Platform GetCurrentPlatform()
		{
			return m_platform;
		}


		public override PlatformConsts.PlatformMarket GetCurrentPlatformMarket()
		{
			return m_market;
		}
	}
}
