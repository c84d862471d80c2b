/*
 * Decides activation from the app version first recorded for this installation, checked against an
 * optional lower and an optional upper bound. Each bound has its own policy: None skips it,
 * Inclusive allows equality and NotInclusive needs strict ordering. The factory methods set one
 * bound and give the other None with a null version string, which is then never parsed.
 */
using ValleRia.Core;

namespace ZENLALIA.Migration
{
    public class FirstVersionBasedMigrationChecker : IMigrationActiveChecker
    {
        private string m_minVersion;
        private string m_maxVersion;

        private VersionLimitPolicy m_minValPolicy;
        private VersionLimitPolicy m_maxValPolicy;
       
	    public FirstVersionBasedMigrationChecker ( string _minVersion , string _maxVersion , VersionLimitPolicy _minValPolicy , VersionLimitPolicy _maxValPolicy )
        {
            m_minVersion = _minVersion;
            m_maxVersion = _maxVersion;
            
            m_minValPolicy = _minValPolicy;
            m_maxValPolicy = _maxValPolicy;
	    }
	    
        public static FirstVersionBasedMigrationChecker WithMinimumVersion ( string _minVersion , VersionLimitPolicy _minValPolicy )
        { 
            return new FirstVersionBasedMigrationChecker(_minVersion, null, _minValPolicy, VersionLimitPolicy.None);
        }
	    
	   public static FirstVersionBasedMigrationChecker WithMaximumVersion( string _maxVersion , VersionLimitPolicy _maxValPolicy )
       {
            return new FirstVersionBasedMigrationChecker(null, _maxVersion, VersionLimitPolicy.None, _maxValPolicy); 
        }
	
        public bool ShouldActivateMigration
        {
            get
            {
                // An installation with no recorded first version never activates, whatever the
                // bounds are.
                var installedOn = SW.AppHelper.FirstVersion;
                
                // We don't have a first version recorded (game before first 1.0 version)
                if ( string.IsNullOrEmpty( installedOn ) ) return false;
                
                // Both bounds must pass. For example, with max 2.4.0 and NotInclusive, a first
                // version of 2.3.9 passes (2.3.9 < 2.4.0), while 2.4.0 itself fails.
                return CheckMinOK( installedOn ) && CheckMaxOK( installedOn );
            }
        }
        
        private bool CheckMinOK ( string _version )
        {
            switch ( m_minValPolicy )
            {
                case VersionLimitPolicy.None :
                    return true;

                case VersionLimitPolicy.Inclusive :
                    // System.Version compares each component as a number, so 2.10 counts as
                    // greater than 2.9. A string that is not in version format makes the
                    // constructor throw.
                    return new System.Version(_version) >= new System.Version(m_minVersion);

                case VersionLimitPolicy.NotInclusive :
                    return new System.Version(_version) > new System.Version(m_minVersion);

            }
            
            // Any policy value not handled by the switch counts as passing.
            return true;
        }

        public override string ToString()
        {
            return string.Format("[FirstVersionBasedMigrationChecker: FirstVersion={0} MinVersion={1}, MinPolicy={2} MaxVersion={3}, MaxPolicy={4}]", SW.AppHelper.FirstVersion , m_minVersion, m_minValPolicy, m_maxVersion, m_maxValPolicy  );
        }


        /// <summary>
        /// Mirrors CheckMinOK with &lt;= and &lt;. Because the two checks are ANDed, a range like
        /// min 2.0 Inclusive and max 2.4.0 NotInclusive accepts 2.0 through 2.3.x.
        /// </summary>
        private bool CheckMaxOK(string _version)
        {
            switch ( m_maxValPolicy )
            {
                case VersionLimitPolicy.None :
                    return true;

                case VersionLimitPolicy.Inclusive :
                    return new System.Version(_version) <= new System.Version(m_maxVersion);

                case VersionLimitPolicy.NotInclusive :
                    return new System.Version(_version) < new System.Version(m_maxVersion);

            }
            
            return true;
        }
    }
}
