/*
 * Dispatches a DefineSceneActionsEvent carrying the given back and forward actions so listeners
 * can pick them up, and finishes once the dispatch call returns.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{    
    public class SetSceneButtonActions : AbstractAction
    {
        private IAction m_backAction;
        private IAction m_forwardAction;

        public SetSceneButtonActions(IAction _backAction, IAction _forwardAction)
        {
            m_backAction = _backAction;
            m_forwardAction = _forwardAction;
        }

        protected override void ExecuteNow()
        {
            DispatchEvent(new DefineSceneActionsEvent(m_backAction, m_forwardAction));
            Finish();
        }

    }
}
