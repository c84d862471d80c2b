using System.Collections.Generic;
using Brimenex.GameMetrics;
using ValleRia.Actions;

namespace ZENLALIA.Exceptions
{
    /// <summary>
    /// Takes the success branch when the stored metric equals the given value, else the failure
    /// branch; an absent metric reads as the type's default.
    /// </summary>
    public class MetricBasedDualAction<T> : AbstractDualResultAction
    {
        private IMetricsValueProvider m_metrics;
        private string m_metricID;
        private T m_matchValue;

        public MetricBasedDualAction(IMetricsValueProvider _metrics, string _metricID, T _matchValue, IAction _successAction, IAction _failureAction)
            : base(_successAction, _failureAction)
        {
            m_metrics = _metrics;
            m_metricID = _metricID;
            m_matchValue = _matchValue;
        }

        protected override void ExecuteNow()
        {
            if (EqualityComparer<T>.Default.Equals(m_metrics.GetMetric<T>(m_metricID, default(T)), m_matchValue))
            {
                HandleSuccess();
            }
            else
            {
                HandleFailure();
            }
        }
    }
}
