namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// Utility to return an instance of a thread utilities factory.
  /// </summary>
  public static class ThreadUtilsFactoryMethod
  {
    /// <summary>
    /// Create an instance of a thread utilities factory.
    /// </summary>
    /// <returns>
    /// An Instance of an IThreadUtils factory.
    /// </returns>
    public static IThreadUtilsFactory Create()
    {
      // Called once from Thread's static constructor, so whatever is returned here backs every
      // Thread.Sleep call.
      return new StandardThreadUtilsFactory();
    }
  }
}
