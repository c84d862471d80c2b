namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// A standard implementation of a thread object using a StandardThreadFactory.
  /// </summary>
  public static class Thread
  {
    /// <summary>
    /// Holds the thread factory.
    /// </summary>
    private static IThreadFactory s_ThreadFactory;
    
    /// <summary>
    /// Holds the thread utilities factory.
    /// </summary>
    private static IThreadUtilsFactory s_ThreadUtilsFactory;

    /// <summary>
    /// Initialize the thread and thread utilities factories.
    /// </summary>
    static Thread()
    {
      // Both factories are fixed once, on first use of this class. Its name clashes with
      // System.Threading.Thread, which is why ThreadedAction aliases it.
      s_ThreadFactory = ThreadFactoryMethod.Create();
      s_ThreadUtilsFactory = ThreadUtilsFactoryMethod.Create();
    }

    /// <summary>
    /// Pause the executing thread for the provided amount of milliseconds.
    /// </summary>
    /// <param name="_millisecondsTimeout">
    /// _millisecondsTimeout - The amount of time in milliseconds to sleep the current thread for.
    /// </param>
    public static void Sleep(int _millisecondsTimeout)
    {
      // A fresh utilities object is created for every Sleep call.
      IThreadUtils threadUtils = s_ThreadUtilsFactory.Create();
      threadUtils.Sleep(_millisecondsTimeout);
    }

    /// <summary>
    /// Create a new standard thread using the IThread factory.
    /// </summary>
    /// <param name="_threadMethod">
    /// _threadMethod - The thread method delegate for the IThread instance to execute.
    /// </param>
    /// <returns>
    /// A new IThread object which executes the _threadMethod delegate in a new thread.
    /// </returns>
    public static IThread Create(ThreadMethod _threadMethod)
    {
      // The returned thread has not started. The caller must call Start on it.
      return s_ThreadFactory.Create(_threadMethod);
    }
  }
}
