/*
 * Runs one action at a time and re-dispatches every event that action sends as its own event. A
 * null action passed to RunAction is ignored, and the current action keeps running.
 */
using ValleRia.Events;

namespace ValleRia.Actions
{
  public class FlowManager : EventDispatcher, IFlowManager
  {
    public FlowManager() {
    }

    public void RunAction(IAction _action) {
      if (_action == null) {
        return;
      }

      // The previous action is aborted and unsubscribed first, so its later events stop reaching
      // this manager's listeners.
      ClearAction();
      m_currentAction = _action;
      m_currentAction.AddListener(this);
      m_currentAction.Execute();
    }

    public void ClearAction() {
      Abort();
      CleanUp();
    }

    private void CleanUp() {
      if (m_currentAction != null) {
        m_currentAction.RemoveListener(this);
        m_currentAction = null;
      }
    }

    public void Abort() {
      if (m_currentAction != null) {
        m_currentAction.Abort();
      }
    }

    public ActionState State {
      // Requires a running action: once ClearAction sets m_currentAction to null, this access
      // throws.
      get { return m_currentAction.State; }
    }

    public void notify(Event _event) {
      DispatchEvent(_event);
    }

    private IAction m_currentAction;
  }
}
