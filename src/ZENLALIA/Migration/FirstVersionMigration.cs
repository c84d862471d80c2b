/*
 * A metric migration that writes the first recorded app version into the first_version metric,
 * replacing any existing value. Its checker makes it apply only while that metric is absent.
 */
using ZENLALIA.Migration.IOS;
using Brimenex.Core;
using Brimenex.GameMetrics;
using Brimenex.Resources;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.PersistentStorage;

namespace ZENLALIA.Migration
{
    public class FirstVersionMigration : MetricMigration
    {
        private const string Step_ExecuteRule = "modify_metric";
        
        /// <summary>
        /// The version is read once, when the migration object is created, not when Run executes.
        /// </summary>
        public FirstVersionMigration() : base("crossplatform_firstVersionMetric", MetricModifyAction.REPLACE, "first_version", SW.AppHelper.FirstVersion)
        {}

        public IMigrationActiveChecker GetChecker()
        {
            return new PredicateBasedMigrationChecker(() => !Luminus.Instance.GameMetricsMgr.HasMetric<string>("first_version"));
        }
    }
}
