/*
 * A post-login migration that asks the server helper to collect one resource by ID. It finishes on
 * the next TransactionComplete event from the dispatch proxy. A successful transaction reports
 * success; any other result reports ActionFailed, with the result status text as context.
 */
using Brimenex.Core;
using Brimenex.Events;
using ValleRia.Events;

namespace ZENLALIA.Migration
{
    public class CollectMigration : AbstractMigration
    {
        /// <summary>
        /// Step label sent to analytics when the collect step starts.
        /// </summary>
        private const string Step_ExecuteRule = "collect_resource";
        
        private string m_migrationName;
        private string m_resourceID;
	    
        public CollectMigration( string _name , string _resourceID )
        {
            m_migrationName = _name;
            
            Finished = false;
            Success = false;
            Progress = 0;
            m_resourceID = _resourceID;
        }
        
        public override void Run()
        {
            CollectResource();
        }
        
        private void CollectResource()
        {
            ZENLALIAAnalytics.instance.MigrationStepStarted(Name , Step_ExecuteRule);
            
            // The listener is registered before the collect request is sent, so a completion event
            // raised while the request is being made is still caught.
            EventReceiver<TransactionComplete>.ListenOnce( LuminusDispatchProxy.Instance, (TransactionComplete ev) =>
                {
                    if ( ev.Success )
                    {
                        HandleSuccess();
                    }
                    else
                    {
                        HandleFailure( MigrationError.Type.ActionFailed , ev.Results.Result.status.ToString() );
                    }
                }
            );
            
            ZENLALIALumHelper.Instance.CollectResource(m_resourceID);
        }
        
        public override string Name
        {
            get { return m_migrationName; }
        }

        public override MigrationLoginPolicy LoginPolicy
        {
            get
            {
                return MigrationLoginPolicy.PostLogin;
            }
        }
    }
}
