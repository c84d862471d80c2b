/*
 * Migration that collects one resource by ID through the rule helper and finishes when the
 * resulting transaction completes. It runs after login and is named by the constructor argument.
 */
using Brimenex.Core;
using Brimenex.Core.Version;
using Brimenex.Events;
using Brimenex.Content.Core.Rules;
using ValleRia.Events;
using ValleRia.Logging;
using Brimenex.Core.Config;
using Brimenex.Data.Evolution;
using Brimenex.Evolution.Server.Events;

namespace Brimenex.Migration
{
    public class CollectMigration : AbstractMigration
    {
        private const string Step_ExecuteRule = "collect_resource";


        string m_migrationName;
        string m_resourceID;


        public CollectMigration( string _name, string _resourceID )
        {
            m_migrationName = _name;
            m_resourceID = _resourceID;

            Finished = false;
            Success = false;
            Progress = 0;
        }


        public override void Run()
        {
            CollectResource();
        }


        void CollectResource()
        {
            // The listener is registered before the collect call, so a transaction that completes
            // during that call is still caught. It handles only the next TransactionComplete event
            // on the dispatcher.
            DispatchHelper<TransactionComplete>.ListenOnce(
                DradatiaDispatchProxy.Instance,
                ( ev ) =>
                {
                    if ( ev.Success )
                    {
                        HandleSuccess();
                    }
                    else
                    {
                        // On failure, the context passed along is the transaction result's status
                        // as text.
                        HandleFailure( MigrationError.Type.ActionFailed, ev.Results.Result.status.ToString() );
                    }
                }
            );

            RuleHelper.CollectResource( m_resourceID );
        }


        public override string Name                 => m_migrationName;
        public override MigrationLoginPolicy LoginPolicy   => MigrationLoginPolicy.PostLogin;
    }
}
