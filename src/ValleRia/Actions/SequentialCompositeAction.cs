/*
 * Runs child actions one after another. Each child is subscribed to and executed. When the base
 * composite reports a child complete through HandleCompletedAction, the index advances and the
 * next child starts, and the last child's completion finishes the sequence. State is not stored
 * but derived from the children: Complete when the last child is complete, NotStarted while the
 * first child has not started, and Executing otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValleRia.Events;

namespace ValleRia.Actions
{
  public class SequentialCompositeAction : AbstractCompositeAction
  {
    /// <summary>
    /// Index of the child currently running; only HandleCompletedAction advances it and only Reset
    /// rewinds it.
    /// </summary>
    private int m_currentIndex;

    public SequentialCompositeAction(IList<IAction> _actions)
      : base(_actions) {
      m_currentIndex = 0;
    }

    public SequentialCompositeAction(IAction _action)
      : this(new List<IAction> { _action }) {
    }

    public SequentialCompositeAction(params IAction[] _actions)
      : this(_actions.ToList()) {
    }

    public SequentialCompositeAction()
      : this(new List<IAction>()) {
    }

    public override void Reset() {
      m_currentIndex = 0;
      base.Reset();
    }

    private void ExecuteNext() {
      // An empty sequence finishes at once.
      if (Actions.Count == 0) {
        Finish();
        return;
      }
      
      // An aborted sequence finishes at its next step instead of starting another child.
      if (IsAborted) {
        Finish();
        return;
      }

      IAction currentAction = Actions[m_currentIndex];
      if (currentAction != null) {
        currentAction.AddListener(this);
        currentAction.Execute();
      } else {
        // A null entry counts as already complete and advances the index without any listener
        // attached.
        HandleCompletedAction(currentAction);
      }
    }

    protected override void HandleCompletedAction(IAction _action) {
      // With three children, completion at index 0 or 1 starts index 1 or 2, and completion at
      // index 2 calls Finish.
      if (m_currentIndex < Actions.Count - 1) {
        ++m_currentIndex;
        ExecuteNext();

        return;
      }

      Finish();
    }

    protected override void ExecuteNow() {
      SetStateIfEmpty(ActionState.Executing);
      ExecuteNext();
    }

    protected override void ApplyNormalSpeed(bool _recursive) {
      foreach (IAction action in Actions) {
        action.SetExecutionSpeed(ExecutionSpeed.Normal, true);
        // When _recursive is false, the loop stops after the first child that is not complete, so
        // the children after it keep their current speed.
        if (!_recursive && action.State != ActionState.Complete) {
          break;
        }
      }
    }

    protected override void ApplyFastForwardSpeed(bool _recursive) {
      foreach (IAction action in Actions) {
        action.FastForward();
        if (!_recursive && action.State != ActionState.Complete) {
          break;
        }
      }
    }

    public override ActionState State {
      get {
        if (Actions.Count == 0) {
          // With no children, the state is whatever SetStateIfEmpty last stored; ExecuteNow stores
          // Executing.
          return StateIfEmpty;
        }

        if (Actions[Actions.Count - 1].State == ActionState.Complete) {
          return ActionState.Complete;
        } else if (Actions[0].State == ActionState.NotStarted) {
          return ActionState.NotStarted;
        } else {
          return ActionState.Executing;
        }
      }
    }

    public override string ToString() {
      return String.Format("[SequencialCompositeAction: State={0} Actions={1}]", State, String.Join(", ", Actions.ToList().ConvertAll(x => x.ToString()).ToArray()));
    }
  }
}
