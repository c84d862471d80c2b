namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// A standard implementation of a thread factory that returns an instance of a StandardThread.
  /// </summary>
  public class StandardThreadFactory : IThreadFactory
  {
    /// <summary>
    /// Create a new StandardThreadFactory.
    /// </summary>
    public StandardThreadFactory()
    {
    }

    /// <summary>
    /// Create an instance of IThread that will execute the provided delegate on a new thread when
    /// Start() is invoked.
    /// </summary>
    /// <param name="_threadMethod">
    /// _threadMethod - The delegate the thread object will execute.
    /// </param>
    /// <returns>
    /// An IThread object that will execute the delegate on a new thread when Start() is invoked.
    /// </returns>
    public IThread Create(ThreadMethod _threadMethod)
    {
      // Returns an unstarted thread that the caller must Start. Every call creates a new
      // System.Threading.Thread, with no pooling.
      return new StandardThread(_threadMethod);
    }
  }
}
