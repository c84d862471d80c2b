using System.Threading;

namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// A standard implementation of an IThread using the System.Threading.Thread object to execute
  /// a delegate on a separate thread.
  /// 
  /// Note: We don't support Priority - that should be very rarely used and shouldn't have to
  /// be supported by this abstraction.
  /// </summary>
  public class StandardThread : IThread
  {
    /// <summary>
    /// Holds if the thread method has been cancelled.
    /// </summary>
    private bool m_isCancelled;

    /// <summary>
    /// Holds the thread object that will execute the delegate.
    /// </summary>
    private System.Threading.Thread m_Thread;

    /// <summary>
    /// Holds the user specified method to execute on the new thread.
    /// </summary>
    private ThreadMethod m_ThreadMethod;

    /// <summary>
    /// Create a new standard thread.
    /// </summary>
    /// <param name="_threadMethod">
    /// _threadMethod - The delegate the thread object will execute.
    /// </param>
    public StandardThread(ThreadMethod _threadMethod)
    {
      m_ThreadMethod = _threadMethod;
      // The lambda passes this wrapper to the method so it can poll IsCancelled. The thread is
      // only created here and does not run until Start.
      m_Thread = new System.Threading.Thread(() => m_ThreadMethod(this));
    }

    #region IThread implementations

    /// <summary>
    /// Cancel the thread method.
    /// </summary>
    public void Cancel()
    {
      // Cancellation is cooperative: this only sets a flag that the thread method must check, and
      // the running thread is neither interrupted nor aborted.
      m_isCancelled = true;
    }

    /// <summary>
    /// Start the thread method.
    /// </summary>
    public void Start()
    {
      // A System.Threading.Thread can start only once, so a second Start throws
      // ThreadStateException. It is a foreground thread, so it keeps the process alive while it
      // runs.
      if (m_Thread != null)
        m_Thread.Start();
    }

    /// <summary>
    /// Join the new thread with the calling thread.
    /// </summary>
    public void Join()
    {
      // Blocks the caller until the method returns. Called on the Unity main thread, it stalls the
      // frame loop until then.
      if (m_Thread != null)
        m_Thread.Join();
    }

    /// <summary>
    /// Read-Write - gets or sets if the thread method has been cancelled.
    /// </summary>
    public bool IsCancelled
    {
      get { return m_isCancelled; }
      // Allows the flag to be cleared again. Nothing resets it automatically.
      set { m_isCancelled = value; }
    }

    #endregion
  }
}
