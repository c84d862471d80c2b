/*
 * Activates a migration only when SW.CurrentPlatform equals the platform given at construction.
 */
using ValleRia.Core;
using ValleRia.Application;

namespace Brimenex.Migration
{
    public class PlatformMigrationChecker : IMigrationActiveChecker
    {
        private PlatformConsts.Platform m_platform;


        public PlatformMigrationChecker( PlatformConsts.Platform _platform )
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
            // Shows both the actual and the target platform, so the AND checker's "blocked by" log
            // line says why this checker refused.
            return $"[PlatformMigrationChecker: ActualPlatform={SW.CurrentPlatform}, TargetPlatform={m_platform}]";
        }
    }
}
