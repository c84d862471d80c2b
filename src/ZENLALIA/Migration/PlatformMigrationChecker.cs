/*
 * Activates only when the current platform equals the one given at construction. ToString shows
 * both values, so the AND checker's log line shows the mismatch.
 */
using ValleRia.Application;
using ValleRia.Core;

namespace ZENLALIA.Migration
{
    public class PlatformMigrationChecker : IMigrationActiveChecker
    {
        private PlatformConsts.Platform m_platform;

        public PlatformMigrationChecker ( PlatformConsts.Platform _platform )
        {
            m_platform = _platform;
        }
        
	
        public bool ShouldActivateMigration
        {
            get
            {
                return SW.CurrentPlatform == m_platform;
            }
        }

        public override string ToString()
        {
            return $"[PlatformMigrationChecker: ActualPlatform={SW.CurrentPlatform}, TargetPlatform={m_platform}]";
        }
    }
}
