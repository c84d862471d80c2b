using System;
using System.Linq;
using System.Collections.Generic;

namespace ValleRia.Actions
{
    /// <summary>
    /// A FFProtect decorator that does not allow the decorated action to go fast forward, if it's in one of the given states.
    /// </summary>
    public class FFProtectByState : AbstractActionDecorator
    {
        #region Fields
        
        private IList<ActionState> m_protectedStates;

        #endregion

        #region Construction

        public FFProtectByState(IAction _action, params ActionState[] _protectedStates) : base(_action)
        {
            // The states are copied, so later changes to the caller's array have no effect.
            m_protectedStates = _protectedStates.ToArray();
        }

        #endregion

        #region AbstractAction hooks
        
        protected override void ApplyFastForwardSpeed(bool _recursive)
        {
            // The state is read when fast-forward is requested; a later state change does not
            // trigger a fast-forward.
            if (!m_protectedStates.Contains(DecoratedAction.State))
            {
                DecoratedAction.FastForward(_recursive);
            }
        }

        #endregion
    }
}
