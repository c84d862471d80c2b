/*
 * Checks a stopwatch on each tick and dispatches a StopwatchMilestoneReached event as elapsed time
 * passes each milestone. Elapsed time is measured from the stopwatch's reading at construction.
 * The watcher registers itself with the tick agent right away.
 */
namespace ValleRia.Utils.Time
{
    public class StopwatchWatcher : ValleRia.Events.EventDispatcher, ValleRia.Tick.ITickListener
    {
        private System.Diagnostics.Stopwatch m_stopwatch;
        private System.Collections.Generic.IList<System.TimeSpan> m_milestones;
        private System.TimeSpan m_offset;
        private ValleRia.Tick.ITickAgent m_tickAgent;
        private int m_reachedMilestones;
        public StopwatchWatcher(System.Diagnostics.Stopwatch _stopwatch, ValleRia.Tick.ITickAgent _tickAgent)
            : this(_stopwatch, _tickAgent, new System.Collections.Generic.List<System.TimeSpan>().ToArray()) { }
        public StopwatchWatcher(System.Diagnostics.Stopwatch _stopwatch, ValleRia.Tick.ITickAgent _tickAgent, params System.TimeSpan[] _milestones)
        {
            m_stopwatch = _stopwatch;
            m_tickAgent = _tickAgent;
            m_milestones = new System.Collections.Generic.List<System.TimeSpan>(_milestones);
            // Marks how many milestones count as reached; -1 and 0 both mean none, since a
            // milestone counts as reached only when its index is below this value.
            m_reachedMilestones = -1;
            m_offset = _stopwatch.Elapsed;
            m_tickAgent.AddListener(this);
        }
        public void AddMilestone(System.TimeSpan _milestone)
        {
            m_milestones.Add(_milestone);
        }
        public void Tick(float _dt)
        {
            for (int i = 0; i < m_milestones.Count; i++)
            {
                if (IsMilestoneReached(i)) continue;

                var milestone = m_milestones[i];
                if (ElapsedTimeNormalized >= milestone)
                {
                    // Setting the count to i + 1 also counts every earlier index as reached, so
                    // milestones are expected in ascending order.
                    m_reachedMilestones = i + 1;
                    // RealTime is the raw stopwatch reading, without the construction offset
                    // subtracted.
                    DispatchEvent(new StopwatchMilestoneReached(milestone, m_stopwatch.Elapsed, i));
                }
            }
        }
        private System.TimeSpan ElapsedTimeNormalized
        {
            get { return m_stopwatch.Elapsed - m_offset; }
        }
        private bool IsMilestoneReached(int _index)
        {
            return m_reachedMilestones > _index;
        }
    }
}
