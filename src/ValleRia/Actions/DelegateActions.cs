/*
 * Shorthand factories that wrap a callback and up to three bound arguments in the DelegateAction
 * type with the matching arity. The arguments are handed to the constructor when the action is
 * created.
 */
using System;

namespace ValleRia.Actions
{
  public static class DelegateActions
  {
    public static DelegateAction Create(Action _callback) {
      return new DelegateAction(_callback);
    }

    public static DelegateAction<T> Create<T>(Action<T> _callback, T _param) {
      return new DelegateAction<T>(_callback, _param);
    }

    public static DelegateAction<T1, T2> Create<T1, T2>(Action<T1, T2> _callback, T1 _param1, T2 _param2) {
      return new DelegateAction<T1, T2>(_callback, _param1, _param2);
    }

    public static DelegateAction<T1, T2, T3> Create<T1, T2, T3>(Action<T1, T2, T3> _callback, T1 _param1, T2 _param2, T3 _param3) {
      return new DelegateAction<T1, T2, T3>(_callback, _param1, _param2, _param3);
    }
  }
}
