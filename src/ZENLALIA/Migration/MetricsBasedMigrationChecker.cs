/*
 * Activates when a game metric equals the configured value. A missing metric reads as default(T),
 * so a checker built with default(T) also passes when the metric is absent.
 */
using GameMetrics = Brimenex.GameMetrics;

namespace ZENLALIA.Migration
{
    public class MetricsBasedMigrationChecker<T> : IMigrationActiveChecker
    {
        private string m_metricID;
        private T m_value;
	    
        public MetricsBasedMigrationChecker ( string _metric , T _value )
        {
            m_metricID = _metric;
            m_value = _value;
        }
	
        public bool ShouldActivateMigration
        {
            get
            {
                return Brimenex.Core.Luminus.Instance.GameMetricsMgr.GetMetric( m_metricID , default(T) ).Equals(m_value);
            }
        }
    }
}
