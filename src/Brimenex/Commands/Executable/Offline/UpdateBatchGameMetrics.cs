using ValleRia.Events;

using Brimenex.Events;
using Brimenex.GameMetrics;
using Brimenex.State;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Offline batch update game metrics command.
    /// </summary>
    /// <remarks>Offline command.</remarks>
    /// <seealso cref="UpdateGameMetricsBase"/>
    public class UpdateBatchGameMetrics : UpdateGameMetricsBase
    {
        public UpdateBatchGameMetrics(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IMetricsProvider _gameMetricsProvider)
            : base(_cmd , _eventDispatcher, _gameMetricsProvider)
        {}

        /// <summary>
        /// Executes the batch metric modifications based on the parameters.
        /// </summary>
        public override void Execute()
        {
            BatchMetricsStateParams stateParams = (BatchMetricsStateParams)m_basicCommand.parameters;
            MetricsContainer metrics = m_gameMetricsProvider.Metrics;

            // Each modification's result is ignored; one failing entry does not stop the rest or
            // the save for sync.
            foreach (MetricModificationData elem in stateParams.ModificationData)
            {
                ModifyMetrics(metrics, elem);
            }

            // Both events carry the same container that was changed in place.
            m_eventDispatcher.DispatchEvent(new GameMetricsUpdate(metrics));
            m_eventDispatcher.DispatchEvent(new GameMetricModifyBatch(metrics));

            SaveForSynchronization();
        }
    }//class
}//namespace
