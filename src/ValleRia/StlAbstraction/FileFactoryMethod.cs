namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// A utility to get an instance of an IFileFactory.
  /// </summary>
  public class FileFactoryMethod
  {
    /// <summary>
    /// Create a FileFactoryMethod.
    /// </summary>
    public FileFactoryMethod()
    {
    }

    /// <summary>
    /// Get an instance of an IFileFactory implementation.
    /// </summary>
    /// <returns>
    /// An instance of an IFileFactory implementation.
    /// </returns>
    public static IFileFactory GetFileFactory()
    {
      // This is the single place that picks the file backend. File's static constructor calls it
      // once, so the choice made here applies app-wide.
      return new StandardFileFactory();
    }
  }
}
