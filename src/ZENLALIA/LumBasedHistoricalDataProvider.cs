/*
 * Supplies the history JSON from game metrics stored under the ID historical_performance. When
 * built with a MetricsContainer it reads from that container; otherwise it reads from the Luminus
 * singleton's metrics manager. In both cases a missing metric yields "{}", which parses to an
 * empty history.
 */
using Brimenex.GameMetrics;
using Brimenex.Core;


namespace ZENLALIA
{
    namespace History
    {
        public class LumBasedHistoricalDataProvider : AbstractHistoricalDataProvider
        {
            private Brimenex.GameMetrics.MetricsContainer m_metrics;


            public LumBasedHistoricalDataProvider(MetricsContainer _metrics, IHistoricalDataUnserializer _unserializer)
                : base(_unserializer)
            {
                m_metrics = _metrics;
            }

            public LumBasedHistoricalDataProvider(IHistoricalDataUnserializer _unserializer)
                : base(_unserializer)
            {
                m_metrics = null;
            }


            protected override string SerializedData
            {
                get
                {
                    // The constructor without a container leaves m_metrics null, and that is what
                    // selects the global metrics manager.
                    if(m_metrics == null) {
                        return GetFromLuminus();
                    }

                    return GetFromContainer();
                }
            }

            private string GetFromContainer()
            {
                string historyJson = null;

                if(!m_metrics.TryGetMetric<string>(MetricID, out historyJson)) {
                    // Returns an empty JSON object when the metric is absent, the same default
                    // that GetFromLuminus passes.
                    return "{}";
                }

                return historyJson;
            }

            private string GetFromLuminus()
            {
                return Luminus.Instance.GameMetricsMgr.GetMetric<string>(MetricID, "{}");
            }


            private string MetricID
            {
                get { return "historical_performance"; }
            }

        }

    }

}
