namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// A standard factory used to abstract the System File type.
  /// </summary>
  public class StandardFileFactory : IFileFactory
  {
    /// <summary>
    /// Create a new StandardFileFactory.
    /// </summary>
    public StandardFileFactory()
    {
    }

    /// <summary>
    /// Get a new instance of a File abstraction for the type System.IO.File.
    /// </summary>
    /// <param name="_path">
    /// _path - The path to the file the object represents.
    /// </param>
    /// <returns>
    /// An instance of IFile.
    /// </returns>
    public IFile GetFileInstance(string _path)
    {
      // Returns a new wrapper per call without validating the path. The path is only touched when
      // an IFile method runs.
      return new StandardFile(_path);
    }
  }
}
