using System;
using System.Linq;
using System.Collections.Generic;
using ValleRia.Events;

namespace ValleRia.Actions
{
  /// <summary>
  /// Sequence of predicate actions where an action that reports ongoing right after Execute holds
  /// the sequence until Next is called; finished ones are stepped past at once.
  /// </summary>
  public sealed class SemiManualSequenceAction : AbstractAction
  {
    public SemiManualSequenceAction(IList<IPredicateAction> _actions) {
      m_actions = _actions;
      m_currentIndex = 0;
    }

    public SemiManualSequenceAction(params IPredicateAction[] _predicates)
      : this(_predicates.ToList()) {
    }

    public SemiManualSequenceAction(IList<Func<PredicateActionResult>> _funcs)
      : this(_funcs.ToList().ConvertAll<IPredicateAction>(item => { return new PredicateAction(item); })) {
    }

    public SemiManualSequenceAction(params Func<PredicateActionResult>[] _funcs)
      : this(_funcs.ToList()) {
    }

    public SemiManualSequenceAction()
      : this(new List<IPredicateAction>()) {
    }

    public void Add(IPredicateAction _action) {
      m_actions.Add(_action);
    }

    /// <summary>
    /// Advances past the current action; on the last one this finishes the whole sequence.
    /// </summary>
    public void Next() {
      OnActionComplete();
    }

    private void ExecuteNext() {
      if (Actions.Count == 0) {
        Finish();
        return;
      }

      // Reached only with a valid index: OnActionComplete advances only while the index is below
      // the last position.
      IPredicateAction currentAction = Actions[m_currentIndex];
      currentAction.Execute();

      // An action finished right after Execute is stepped over immediately; an ongoing one waits
      // for an explicit Next.
      if (currentAction.IsFinished == PredicateActionResult.Finished) {
        OnActionComplete();
      } else {
        // await external complete call
      }
    }

    private void OnActionComplete() {
      // Stops at the last index so Actions[m_currentIndex] stays in range; with three actions the
      // index runs 0, 1, 2 and then Finish is called.
      if (m_currentIndex < Actions.Count - 1) {
        ++m_currentIndex;
        ExecuteNext();

        return;
      }

      Finish();
    }

    protected override void ExecuteNow() {
      ExecuteNext();
    }

    protected override void ApplyNormalSpeed(bool _recursive) {
      foreach (IPredicateAction action in Actions) {
        action.SetExecutionSpeed(ExecutionSpeed.Normal, true);
        // Without recursion, only actions up to and including the first one not yet complete are
        // changed.
        if (!_recursive && action.State != ActionState.Complete) {
          break;
        }
      }
    }

    protected override void ApplyFastForwardSpeed(bool _recursive) {
      foreach (IPredicateAction action in Actions) {
        action.FastForward();
        if (!_recursive && action.State != ActionState.Complete) {
          break;
        }
      }
    }

    /// <summary>
    /// The sequence's own state: Executing from Execute until the last action completes and
    /// Finish is called, whatever the index.
    /// </summary>
    public override ActionState State {
      get {
        return base.State;
      }
    }

    public override string ToString() {
      return String.Format("[SemiManualSequenceAction: State={0} Actions={1}]", State, String.Join(", ", Actions.ToList().ConvertAll(x => x.ToString()).ToArray()));
    }

    private IList<IPredicateAction> Actions { get { return m_actions; } }

    private IList<IPredicateAction> m_actions;
    private int m_currentIndex;
  }
}
