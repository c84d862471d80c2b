/*
 * Static factory for the standard action types: sequential and concurrent composites, triggered
 * actions, delays, delegate wrappers, event dispatches and exception-based dual actions. Sequences
 * are created as SequencialCompositeAction, which behaves exactly like SequentialCompositeAction.
 * Every triggered action built here is bound to the GlobalTick agent. The overload without a
 * trigger gets a NullTrigger from the TriggeredAction constructor, so its action starts on the
 * first check.
 */
using System;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Tick;

namespace ValleRia.Actions
{
  public static class StandardActionFactory
  {
    public static IAction CreateSequentialComposite(List<IAction> _actions) {
      return new SequencialCompositeAction(_actions);
    }

    public static IAction CreateSequentialComposite(params IAction[] _actions) {
      return new SequencialCompositeAction(_actions);
    }

    public static IAction CreateConcurrentComposite(List<IAction> _actions) {
      return new ConcurrentCompositeAction(_actions);
    }

    /// <summary>
    /// Unlike the sequential overload, this parameter is not params, so callers must pass an array
    /// explicitly.
    /// </summary>
    public static IAction CreateConcurrentComposite(IAction[] _actions) {
      return new ConcurrentCompositeAction(_actions);
    }

    public static TriggeredAction CreateTriggeredAction(IAction _action) {
      return new TriggeredAction(GlobalTick.Agent, _action);
    }

    public static TriggeredAction CreateTriggeredAction(IAction _action, ITrigger _trigger) {
      return new TriggeredAction(GlobalTick.Agent, _action, _trigger);
    }

    public static Delay CreateDelay(TimeSpan _dur) {
      return new Delay(_dur);
    }

    public static DelegateAction CreateDelegate(Action _callback) {
      return new DelegateAction(_callback);
    }

    public static DelegateAction<T> CreateDelegate<T>(Action<T> _callback, T _param) {
      return new DelegateAction<T>(_callback, _param);
    }

    public static DelegateAction<T1, T2> CreateDelegate<T1, T2>(Action<T1, T2> _callback, T1 _param1, T2 _param2) {
      return new DelegateAction<T1, T2>(_callback, _param1, _param2);
    }

    public static DispatchEvent CreateDispatchEvent(Event _event, IEventDispatcher _dispatcher) {
      return new DispatchEvent(_event, _dispatcher);
    }

    public static DispatchEvent CreateDispatchEvent(Event _event) {
      return new DispatchEvent(_event);
    }

    public static BaseExceptionBasedDualAction CreateExceptionBased(IAction _first, IAction _second) {
      return new BaseExceptionBasedDualAction(_first, _second);
    }

    public static ExceptionBasedDualAction<T> CreateExceptionBased<T>(IAction _first, IAction _second) where T : Exception {
      return new ExceptionBasedDualAction<T>(_first, _second);
    }
  }
}
