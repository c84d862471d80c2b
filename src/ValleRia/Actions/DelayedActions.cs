/*
 * Builds sequences that run a Delay of the given length and then the given work. The work can be
 * an IAction, a plain delegate wrapped in DelegateAction, or several actions grouped into an inner
 * sequence. Float durations are seconds and are converted with TimeSpan.FromSeconds. Create only
 * builds the sequence. Execute builds the same sequence, starts it, and returns it already
 * running, so the caller can listen to it or abort it.
 */
using System;

namespace ValleRia.Actions
{
  public static class DelayedActions
  {
    /// <summary>
    /// A single Delay with no action after it.
    /// </summary>
    public static Delay Create(TimeSpan _dur) {
      return new Delay(_dur);
    }

    public static SequentialCompositeAction Create(IAction _action, TimeSpan _dur) {
      return new SequentialCompositeAction(new[] {
        Create(_dur),
        _action
      });
    }

    public static SequentialCompositeAction Create(IAction _action, float _durSec) {
      return Create(_action, TimeSpan.FromSeconds(_durSec));
    }

    public static SequentialCompositeAction Create(Action _action, TimeSpan _dur) {
      return Create(new DelegateAction(_action), _dur);
    }

    public static SequentialCompositeAction Create(Action _action, float _durSec) {
      return Create(_action, TimeSpan.FromSeconds(_durSec));
    }

    /// <summary>
    /// The actions form one inner sequence placed after the delay. For example, 2 seconds with A
    /// and B gives Delay(2s), then A, then B.
    /// </summary>
    public static SequentialCompositeAction Create(TimeSpan _dur, params IAction[] _actions) {
      return Create(new SequentialCompositeAction(_actions), _dur);
    }

    public static SequentialCompositeAction Execute(IAction _action, TimeSpan _dur) {
      SequentialCompositeAction anAction = Create(_action, _dur);
      anAction.Execute();

      return anAction;
    }

    public static SequentialCompositeAction Execute(IAction _action, float _durSec) {
      return Execute(_action, TimeSpan.FromSeconds(_durSec));
    }

    public static SequentialCompositeAction Execute(Action _action, TimeSpan _dur) {
      return Execute(new DelegateAction(_action), _dur);
    }

    public static SequentialCompositeAction Execute(Action _action, float _durSec) {
      return Execute(_action, TimeSpan.FromSeconds(_durSec));
    }

    public static SequentialCompositeAction Execute(TimeSpan _dur, params IAction[] _actions) {
      return Execute(new SequentialCompositeAction(_actions), _dur);
    }
  }
}
