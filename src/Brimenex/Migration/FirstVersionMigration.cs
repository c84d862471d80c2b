/*
 * Metric migration that replaces the given metric with SW.AppHelper.FirstVersion. Its checker
 * reports the migration as active only while no string metric with that ID exists.
 */
using ValleRia.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.GameMetrics;

namespace Brimenex.Migration
{
  public class FirstVersionMigration : MetricMigration
  {
    public FirstVersionMigration (string _metricID)
      : base ("crossplatform_firstVersionMetric", MetricModifyAction.REPLACE, _metricID, SW.AppHelper.FirstVersion)
    {
    }

    public IMigrationActiveChecker GetChecker ()
    {
      return new PredicateBasedMigrationChecker (() => { return !Luminus.Instance.GameMetricsMgr.HasMetric<string> (MetricID);});
    }
  }
}
