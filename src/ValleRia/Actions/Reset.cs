/*
 * Resets every non-null action in its sequence and then finishes at once. It does not execute any
 * of them.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Actions
{
    /// <summary>
    /// Action which will reset one or more other actions, then instantly finish.
    /// </summary>
    public class Reset : AbstractAction
    {
        /// <summary>
        /// The sequence is enumerated again on every execution, so a lazily built sequence is
        /// re-evaluated each time.
        /// </summary>
        private IEnumerable<IAction> m_actions;

        public Reset(IEnumerable<IAction> _actions)
        {
            m_actions = _actions;
        }

        public Reset(params IAction[] _actions) : this(_actions.AsEnumerable())
        {
        }

        public Reset(IAction _action): this(new List<IAction> {_action})
        {
        }

        protected override void ExecuteNow()
        {
            foreach (var action in m_actions)
            {
                // Null entries are skipped.
                if (action != null)
                {
                    action.Reset();
                }
            }
            Finish();
        }
    }
}
