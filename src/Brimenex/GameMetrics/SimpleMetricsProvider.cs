/*
 * Exposes a MetricsContainer given at construction as an IMetricsProvider, returning that same
 * instance on every read since nothing replaces it.
 */
namespace Brimenex.GameMetrics
{
    public class SimpleMetricsProvider : IMetricsProvider
    {
        private MetricsContainer m_container;

        public SimpleMetricsProvider(MetricsContainer _container)
        {
            m_container = _container;
        }

        #region IMetricsProvider implementation

        public MetricsContainer Metrics
        {
            get
            {
                return m_container;
            }
        }

        #endregion
    }
}
