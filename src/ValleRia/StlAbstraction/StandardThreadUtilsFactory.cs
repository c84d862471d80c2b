namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// A factory to create an instance of a standard thread utilities object.
  /// </summary>
  public class StandardThreadUtilsFactory : IThreadUtilsFactory
  {
    /// <summary>
    /// Create a new StandardThreadUtilsFactory.
    /// </summary>
    public StandardThreadUtilsFactory()
    {
    }

    /// <summary>
    /// Create a new StandardThreadUtils object.
    /// </summary>
    /// <returns>
    /// A new StandardThreadUtils object.
    /// </returns>
    public IThreadUtils Create()
    {
      // The object is stateless, so creating one per call costs only an allocation. Thread.Sleep
      // asks for one on every call.
      return new StandardThreadUtils();
    }
  }
}
