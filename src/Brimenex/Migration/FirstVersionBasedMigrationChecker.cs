/*
 * Activates a migration based on the first-installed app version, read from
 * SW.AppHelper.FirstVersion and checked against an optional lower and an optional upper bound.
 * Each bound has its own policy: None skips it, Inclusive allows equality, and NotInclusive
 * requires a strict comparison. Versions are parsed with System.Version, so bounds in use must be
 * dotted numeric strings.
 */
using System;
using ValleRia.Core;

namespace Brimenex.Migration
{
    public class FirstVersionBasedMigrationChecker : IMigrationActiveChecker
    {
        private string m_minVersion;
        private string m_maxVersion;
        private VersionLimitPolicy m_minValPolicy;
        private VersionLimitPolicy m_maxValPolicy;


        public FirstVersionBasedMigrationChecker( string _minVersion, string _maxVersion, VersionLimitPolicy _minValPolicy, VersionLimitPolicy _maxValPolicy )
        {
            m_minVersion = _minVersion;
            m_maxVersion = _maxVersion;
            m_minValPolicy = _minValPolicy;
            m_maxValPolicy = _maxValPolicy;
        }


        /// <summary>
        /// Lower bound only; the max side gets policy None, so its null version is never parsed.
        /// </summary>
        public static FirstVersionBasedMigrationChecker WithMinimumVersion( string _minVersion, VersionLimitPolicy _minValPolicy )
        {
            return new FirstVersionBasedMigrationChecker( _minVersion, null, _minValPolicy, VersionLimitPolicy.None );
        }
        
        
        /// <summary>
        /// Upper bound only; the min side gets policy None, so its null version is never parsed.
        /// </summary>
        public static FirstVersionBasedMigrationChecker WithMaximumVersion( string _maxVersion, VersionLimitPolicy _maxValPolicy )
        {
            return new FirstVersionBasedMigrationChecker( null, _maxVersion, VersionLimitPolicy.None, _maxValPolicy );
        }


        public bool ShouldActivateMigration
        {
            get
            {
                string firstVersion = SW.AppHelper.FirstVersion;

                // With no recorded first version, the migration stays inactive whatever the bounds
                // are.
                if( string.IsNullOrEmpty( firstVersion ) )
                    return false;

                // Both bounds must pass. For example, with min "1.2" Inclusive and max "2.0"
                // NotInclusive, "1.2.5" passes (at least 1.2 and below 2.0), while "2.0" fails the
                // max check.
                return CheckMinOK( firstVersion ) && CheckMaxOK( firstVersion );
            }
        }


        bool CheckMinOK( string _version )
        {
            switch( m_minValPolicy )
            {
                case VersionLimitPolicy.None:
                    return true;

                case VersionLimitPolicy.Inclusive:
                    // System.Version compares component by component, so "1.10" is greater than
                    // "1.9", unlike a plain string comparison.
                    return new Version( _version ) >= new Version( m_minVersion );

                case VersionLimitPolicy.NotInclusive:
                    return new Version( _version ) > new Version( m_minVersion );
            }

            // A policy value outside the three handled members passes.
            return true;
        }


        bool CheckMaxOK( string _version )
        {
            switch( m_maxValPolicy )
            {
                case VersionLimitPolicy.None:
                    return true;

                case VersionLimitPolicy.Inclusive:
                    // System.Version treats a missing component as smaller, so "1.2" counts as
                    // lower than "1.2.0".
                    return new Version( _version ) <= new Version( m_maxVersion );
                
                case VersionLimitPolicy.NotInclusive:
                    return new Version( _version ) < new Version( m_maxVersion );
            }

            return true;
        }


        public override string ToString()
        {
            // Reads the live first version, so log lines show the value the check actually used.
            return $"[FirstVersionBasedMigrationChecker: FirstVersion={SW.AppHelper.FirstVersion} MinVersion={m_minVersion}, MinPolicy={m_minValPolicy} MaxVersion={m_maxVersion}, MaxPolicy={m_maxValPolicy}]";
        }
    }
}
