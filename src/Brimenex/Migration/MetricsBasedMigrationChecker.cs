/*
 * Activates a migration when a game metric, read with default(T) as its fallback, equals the
 * configured value under T's default equality.
 */
using Brimenex.Core;

namespace Brimenex.Migration
{
    public class MetricsBasedMigrationChecker<T> : IMigrationActiveChecker
    {
        private string m_metricID;
        private T m_value;


        public MetricsBasedMigrationChecker( string _metric, T _value )
        {
            m_metricID = _metric;
            m_value = _value;
        }


        public bool ShouldActivateMigration
        {
            get
            {
                // A missing metric reads as default(T), so configuring the value as default(T),
                // such as 0 or false, also matches when the metric was never set.
                return System.Collections.Generic.EqualityComparer<T>.Default.Equals( Dradatia.Instance.GameMetricsMgr.GetMetric( m_metricID, default(T) ), m_value );
            }
        }
    }
}
