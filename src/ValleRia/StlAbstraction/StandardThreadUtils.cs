using System.Threading;

namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// A standard implementation of a thread utility object.
  /// </summary>
  public class StandardThreadUtils : IThreadUtils
  {
    /// <summary>
    /// Create a new StandardThreadUtils.
    /// </summary>
    public StandardThreadUtils()
    {
    }

    /// <summary>
    /// Pause the executing thread for the provided amount of milliseconds.
    /// </summary>
    /// <param name="_milliSecondsTimeout">
    /// _milliSecondsTimeout - The amount of time in milliseconds to sleep the current thread for.
    /// </param>
    public void Sleep(int _milliSecondsTimeout)
    {
      // Blocks the calling thread. 0 gives up the rest of the time slice, -1 (Timeout.Infinite)
      // never returns, and other negative values throw.
      Thread.Sleep(_milliSecondsTimeout);
    }
  }
}
