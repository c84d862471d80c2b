using ValleRia.Events;

using Brimenex.GameMetrics;

namespace Brimenex.Commands.Executable.Offline
{
    /// <summary>
    /// Update game metrics base.
    /// </summary>
    /// <remarks>Offline command. Base class for any other game metric modification commands.</remarks>
    public abstract class UpdateGameMetricsBase : BasicExecutableCommand
    {
        private MetricModifyHelper m_modifyHelper;
        protected IMetricsProvider m_gameMetricsProvider;

        public UpdateGameMetricsBase(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IMetricsProvider _gameMetricsProvider)
            : base(_cmd, _eventDispatcher)
        {
            m_gameMetricsProvider = _gameMetricsProvider;
            // Each command gets its own helper, holding no state shared across commands.
            m_modifyHelper = new MetricModifyHelper();
        }

        /// <summary>
        /// Modifies the passed in metric container based on the modification data.
        /// </summary>
        protected bool ModifyMetrics(MetricsContainer _metrics, MetricModificationData _modification)
        {
            // Returns whether the change applied; the shown callers ignore it.
            return m_modifyHelper.ModifyMetrics(_metrics, _modification);
        }
    }//class
}//namespace
