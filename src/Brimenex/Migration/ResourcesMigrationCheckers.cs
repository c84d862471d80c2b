/*
 * Two complementary checkers: one activates a migration when the user owns a given resource, the
 * other when the user lacks it. Both query Dradatia.Instance.UserHasResource on each read.
 */
using Brimenex.Core;
using Brimenex.Resources;

namespace Brimenex.Migration
{
    public class OwnedResourceMigrationChecker : IMigrationActiveChecker
    {
        private string m_resource;


        public OwnedResourceMigrationChecker( string _resource )
        {
            m_resource = _resource;
        }


        public bool ShouldActivateMigration
        {
            get
            {
                return Dradatia.Instance.UserHasResource( m_resource );
            }
        }
    }


    public class MissingResourceMigrationChecker : IMigrationActiveChecker
    {
        private string m_resource;


        public MissingResourceMigrationChecker( string _resource )
        {
            m_resource = _resource;
        }


        public bool ShouldActivateMigration
        {
            get
            {
                // This is the exact negation of OwnedResourceMigrationChecker for the same
                // resource ID, so a pair of them splits users into two groups.
                return ! Dradatia.Instance.UserHasResource( m_resource );
            }
        }
    }
}
