/*
 * Three checkers based on the user's resources. One passes when the user owns a named resource,
 * one when the user lacks it, and one when the user owns any resource with the minigame trait.
 */
using Brimenex.Core;
using Brimenex.Resources;

namespace ZENLALIA.Migration
{
    public class OwnedResourceMigrationChecker : IMigrationActiveChecker
    {
        private string m_resource;
	    
        public OwnedResourceMigrationChecker(string _resource)
        {
            m_resource = _resource;
        }

        public bool ShouldActivateMigration
        {
            get
            {
                return Luminus.Instance.UserHasResource(m_resource);
            }
        }
    }
    
    public class OwnedAnyMegaCapsuleMigrationChecker : IMigrationActiveChecker
    {
        public OwnedAnyMegaCapsuleMigrationChecker()
        {
            
        }

        public bool ShouldActivateMigration
        {
            get
            {
                // Each read looks up all resources with the minigame trait and checks their names
                // with HasAnyResource. If no resource has the trait, the name list passed is
                // empty.
                var megaCapsules = Luminus.Instance.ResourceMgr.GetResourcesByTrait("minigame");
                return Luminus.Instance.UserStateMgr.HasAnyResource(megaCapsules.ConvertAll(item => item.Name));
            }
        }
    }
    
    public class MissingResourceMigrationChecker : IMigrationActiveChecker
    {
        private string m_resource;
	    
        public MissingResourceMigrationChecker(string _resource)
        {
            m_resource = _resource;
        }

        public bool ShouldActivateMigration
        {
            get
            {
                // The exact negation of OwnedResourceMigrationChecker for the same resource name.
                return !Luminus.Instance.UserHasResource(m_resource);
            }
        }
    }
    
}
