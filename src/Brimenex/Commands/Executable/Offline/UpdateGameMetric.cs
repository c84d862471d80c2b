	using ValleRia.Events;

using Brimenex.Events;
using Brimenex.GameMetrics;
using Brimenex.State;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Offline single update game metric command.
    /// </summary>
    /// <remarks>Offline command.</remarks>
    /// <seealso cref="UpdateGameMetricsBase"/>
    public class UpdateGameMetric : UpdateGameMetricsBase
    {
        public UpdateGameMetric(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IMetricsProvider _gameMetricsProvider)
            : base(_cmd , _eventDispatcher, _gameMetricsProvider)
        {}
        
        /// <summary>
        /// Executes the metric modification based on the parameters.
        /// </summary>
        public override void Execute()
        {
            MetricStateParams stateParams = (MetricStateParams)m_basicCommand.parameters;

            MetricsContainer metrics = m_gameMetricsProvider.Metrics;
            // The provider's container is changed in place, so other holders of it see the new
            // values before the events arrive.
            ModifyMetrics(metrics, stateParams.ModificationData);

            m_eventDispatcher.DispatchEvent(new GameMetricsUpdate(metrics));
            m_eventDispatcher.DispatchEvent(new GameMetricModifyBatch(metrics));

            // Saved even if the modification failed, since its result is not checked.
            SaveForSynchronization();
        }
    }//class
}//namespace
