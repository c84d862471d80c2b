/*
 * Wraps an action and starts it only once a trigger reports ready, checking again on every tick
 * from a tick agent. Execute subscribes to the wrapped action and the tick agent and checks at
 * once, so a trigger that is already ready starts the action immediately. Each check either starts
 * the action if it has not started or, once it is complete, dispatches ActionComplete for this
 * wrapper and unsubscribes from both. Other events from the wrapped action are re-dispatched
 * through notify.
 */
using System;
using ValleRia.Events;
using ValleRia.Tick;

namespace ValleRia.Actions
{
  public sealed class TriggeredAction : EventDispatcher, IAction, ITrigger, ITickListener
  {
    #region Construction
    public TriggeredAction(ITickAgent _tickAgent, IAction _action)
      : this(_tickAgent, _action, new NullTrigger()) {
    }

    public TriggeredAction(IAction _action, ITrigger _trigger)
      : this(GlobalTick.Agent, _action, _trigger) {
    }

    public TriggeredAction(ITrigger _trigger, IAction _action)
      : this(GlobalTick.Agent, _action, _trigger) {
    }

    public TriggeredAction(ITickAgent _tickAgent, IAction _action, ITrigger _trigger) {
      m_tickAgent = _tickAgent;
      m_action = _action;
      m_trigger = _trigger;
      m_started = false;
    }

    ~TriggeredAction() {
      m_action.RemoveListener(this);
    }
    #endregion


    #region ITrigger interface
    public bool IsReady() {
      return m_trigger.IsReady();
    }
    #endregion


    #region ITickListener interface
    public void Tick(float _dt) {
      CheckAction();
    }
    #endregion


    #region IAction interface
    public void Execute() {
      // A repeated Execute does nothing because State is no longer NotStarted; if the wrapped
      // action was aborted, completion is instead reported at once with Aborted.
      if (!WasAborted && State == ActionState.NotStarted) {
        m_started = true;
        m_action.AddListener(this);
        m_tickAgent.AddListener(this);
        CheckAction();
      } else if (WasAborted) {
        DispatchEvent(new ActionComplete(this, CompletionResult));
      }
    }

    public void Abort() {
      // Unsubscribing before the abort means that events the wrapped action sends while aborting
      // are not re-dispatched by this wrapper.
      m_tickAgent.RemoveListener(this);
      m_action.RemoveListener(this);
      m_action.Abort();
    }

    public void Reset() {
      // Clears the started flag so State again mirrors the wrapped action.
      m_started = false;
      m_action.Reset();
    }

    public void SetExecutionSpeed(ExecutionSpeed _speed, bool _recursive) {
      m_action.SetExecutionSpeed(_speed, _recursive);
    }

    public void FastForward(bool _recursive = true) {
      SetExecutionSpeed(ExecutionSpeed.FastForward, _recursive);
    }

    public ActionState State {
      get {
        // Between Execute and the trigger firing, the wrapped action is still NotStarted, and
        // m_started makes the wrapper report Executing during that wait.
        if (m_started && m_action.State == ActionState.NotStarted) {
          return ActionState.Executing; // we started ticking
        } else {
          return m_action.State;
        }
      }
    }

    public bool WasAborted { get { return m_action.WasAborted; } }
    public bool CanAbortWhileExecuting { get { return m_action.CanAbortWhileExecuting; } }
    public ExecutionSpeed ExecutionSpeed { get { return m_action.ExecutionSpeed; } }
    #endregion

    #region Utility
    public void CheckAction() {
      // An Executing action needs no work here; the next tick checks again.
      switch (m_action.State) {
        case ActionState.NotStarted:
          if (m_trigger.IsReady()) {
            m_action.Execute();
          }
          break;
        case ActionState.Complete:
          // The result is Aborted if the wrapped action reports WasAborted, and Completed
          // otherwise.
          DispatchEvent(new ActionComplete(this, CompletionResult));
          m_tickAgent.RemoveListener(this);
          m_action.RemoveListener(this);
          break;
      }
    }

    private ActionCompletionResult CompletionResult {
      get {
        if (WasAborted) {
          return ActionCompletionResult.Aborted;
        }

        return ActionCompletionResult.Completed;
      }
    }
    #endregion


    #region IEventReceiver interface
    public void notify(Event _event) {
      DispatchEvent(_event);
    }
    #endregion

    public override string ToString() {
      return String.Format("[TriggeredAction: Action={0} Trigger={1} State={2}]", m_action, m_trigger, State);
    }

    IAction m_action;
    ITrigger m_trigger;
    ITickAgent m_tickAgent;
    bool m_started;
  }
}
