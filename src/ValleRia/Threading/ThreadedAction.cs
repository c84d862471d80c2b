using System;

using ValleRia.Application;
using ValleRia.Logging;
using ValleRia.StlAbstraction;

using Thread = ValleRia.StlAbstraction.Thread;

namespace ValleRia.Threading
{
  
  /// <summary>
  /// Execute the given action on a new thread.
  /// </summary>
  public class ThreadedAction : ThreadedJob
  {
    #region Fields
    /// <summary>
    /// The action to perform.
    /// </summary>
    private Action m_action;
    #endregion

    #region Constructors
    /// <summary>
    /// Defines a new threaded method to perform.
    /// </summary>
    /// <param name="_action">The action to perform.</param>
    /// <param name="_onComplete">The action to perform when we're done.</param>
    public ThreadedAction(Action _action, Action _onComplete = null)
      : base(_onComplete)
    {
      // The action is not null-checked. A null action only fails when the job runs, as a
      // NullReferenceException from Invoke.
      m_action = _action;
    }
    #endregion

    #region Functions
    protected override void ThreadFunction()
    {
      // Exceptions from the action are not caught here. How they are handled is left to
      // ThreadedJob.
      m_action.Invoke();
    }
    #endregion
  }

  /// <summary>
  /// One-argument variant. The argument is captured at construction and passed when the job runs.
  /// </summary>
  public class ThreadedAction<T> : ThreadedJob
  {
    #region Fields
    /// <summary>
    /// The action to perform.
    /// </summary>
    private Action<T> m_action;
    /// <summary>
    /// A value type is copied at construction. For a reference type only the reference is kept, so
    /// the action sees any changes made to the object before it runs.
    /// </summary>
    private T m_param;
    #endregion

    #region Constructors
    /// <summary>
    /// Defines a new threaded method to perform.
    /// </summary>
    /// <param name="_action">The action to perform.</param>
    /// <param name="_onComplete">The action to perform when we're done.</param>
    public ThreadedAction(Action<T> _action, T _param, Action _onComplete = null)
      : base(_onComplete)
    {
      m_action = _action;
      m_param = _param;
    }
    #endregion

    #region Functions
    protected override void ThreadFunction()
    {
      // Uses the stored field rather than rereading anything from the caller.
      m_action.Invoke(m_param);
    }
    #endregion
  }

  /// <summary>
  /// Two-argument variant. The arguments are stored and passed in constructor order.
  /// </summary>
  public class ThreadedAction<T1, T2> : ThreadedJob
  {
    #region Fields
    /// <summary>
    /// The action to perform.
    /// </summary>
    private Action<T1, T2> m_action;
    private T1 m_param1;
    private T2 m_param2;
    #endregion

    #region Constructors
    /// <summary>
    /// Defines a new threaded method to perform.
    /// </summary>
    /// <param name="_action">The action to perform.</param>
    /// <param name="_onComplete">The action to perform when we're done.</param>
    public ThreadedAction(Action<T1, T2> _action, T1 _param1, T2 _param2, Action _onComplete = null)
      : base(_onComplete)
    {
      m_action = _action;
      m_param1 = _param1;
      m_param2 = _param2;
    }
    #endregion

    #region Functions
    protected override void ThreadFunction()
    {
      m_action.Invoke(m_param1, m_param2);
    }
    #endregion
  }

  /// <summary>
  /// Three-argument variant. The arguments are stored and passed in constructor order.
  /// </summary>
  public class ThreadedAction<T1, T2, T3> : ThreadedJob
  {
    #region Fields
    /// <summary>
    /// The action to perform.
    /// </summary>
    private Action<T1, T2, T3> m_action;
    private T1 m_param1;
    private T2 m_param2;
    private T3 m_param3;
    #endregion

    #region Constructors
    /// <summary>
    /// Defines a new threaded method to perform.
    /// </summary>
    /// <param name="_action">The action to perform.</param>
    /// <param name="_onComplete">The action to perform when we're done.</param>
    public ThreadedAction(Action<T1, T2, T3> _action, T1 _param1, T2 _param2, T3 _param3, Action _onComplete = null)
      : base(_onComplete)
    {
      m_action = _action;
      m_param1 = _param1;
      m_param2 = _param2;
      m_param3 = _param3;
    }
    #endregion

    #region Functions
    protected override void ThreadFunction()
    {
      m_action.Invoke(m_param1, m_param2, m_param3);
    }
    #endregion
  }

  /// <summary>
  /// Four-argument variant, the largest one. For more arguments, capture them in a closure and use
  /// the non-generic form.
  /// </summary>
  public class ThreadedAction<T1, T2, T3, T4> : ThreadedJob
  {
    #region Fields
    /// <summary>
    /// The action to perform.
    /// </summary>
    private Action<T1, T2, T3, T4> m_action;
    private T1 m_param1;
    private T2 m_param2;
    private T3 m_param3;
    private T4 m_param4;
    #endregion

    #region Constructors
    /// <summary>
    /// Defines a new threaded method to perform.
    /// </summary>
    /// <param name="_action">The action to perform.</param>
    /// <param name="_onComplete">The action to perform when we're done.</param>
    public ThreadedAction(Action<T1, T2, T3, T4> _action, T1 _param1, T2 _param2, T3 _param3, T4 _param4, Action _onComplete = null)
      : base(_onComplete)
    {
      m_action = _action;
      m_param1 = _param1;
      m_param2 = _param2;
      m_param3 = _param3;
      m_param4 = _param4;
    }
    #endregion

    #region Functions
    protected override void ThreadFunction()
    {
      m_action.Invoke(m_param1, m_param2, m_param3, m_param4);
    }
    #endregion
  }
}
