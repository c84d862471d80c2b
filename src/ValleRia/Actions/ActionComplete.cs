/*
 * Event that carries the action that finished and a result of Completed or Aborted;
 * TriggeredAction raises it for itself when its wrapped action completes.
 */
using System;
using ValleRia.Events;

namespace ValleRia.Actions
{
  public class ActionComplete : Event
  {
    public const string EVENT_ID = "ActionComplete";

    public ActionComplete(IAction _action, ActionCompletionResult _result)
      : base(EVENT_ID) {
      m_action = _action;
      m_result = _result;
    }

    public IAction Action { get { return m_action; } }
    public ActionCompletionResult CompletionResult { get { return m_result; } }

    private IAction m_action;
    private ActionCompletionResult m_result;
  }
}
