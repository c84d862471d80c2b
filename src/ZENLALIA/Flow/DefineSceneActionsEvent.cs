/*
 * Event with the fixed ID DefineSceneActions that carries a back action and a forward action.
 * SetSceneButtonActions dispatches it, and listeners read both actions through the read-only
 * properties.
 */
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA.Flow
{
    public class DefineSceneActionsEvent : Event
    {
        public const string EVENT_ID = "DefineSceneActions";

        private IAction m_backAction;
        private IAction m_forwardAction;
        

        public DefineSceneActionsEvent(IAction _backAction, IAction _forwardAction) : 
            base(EVENT_ID)
        {
            m_backAction = _backAction;
            m_forwardAction = _forwardAction;
        }

        public IAction BackAction { get { return m_backAction; } }
        public IAction ForwardAction { get { return m_forwardAction; } }
    }
}
