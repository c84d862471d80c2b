namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// Utility to return an instance of a thread factory.
  /// </summary>
  public static class ThreadFactoryMethod
  {
    /// <summary>
    /// Create an instance of a thread factory.
    /// </summary>
    /// <returns>
    /// An Instance of an IThread factory.
    /// </returns>
    public static IThreadFactory Create()
    {
      // Called once from Thread's static constructor, so whatever is returned here backs every
      // Thread.Create call.
      return new StandardThreadFactory();
    }
  }
}
