using System.IO;

namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// An abstraction of type System.IO.File which creates instances of File which herit from the
  /// File interface.
  /// </summary>
  public class File
  {
    #region Fields

    /// <summary>
    /// The static file factory.
    /// </summary>
    private static IFileFactory s_FileFactory;

    #endregion

    #region Constructor

    /// <summary>
    /// Initialize the file factory.
    /// </summary>
    static File()
    {
      // The backend is chosen once, the first time this class is touched. There is no setter, so
      // swapping the file implementation means changing FileFactoryMethod.
      s_FileFactory = FileFactoryMethod.GetFileFactory();
    }

    #endregion

    #region Functions

    /// <summary>
    /// Check to see if a file exists at a particular path.
    /// </summary>
    /// <param name="_path">
    /// _path - The location to check for a file.
    /// </param>
    /// <returns>
    /// True if a file exists at _path; false otherwise.
    /// </returns>
    public static bool Exists(string _path)
    {
      // Every call asks the factory for a fresh IFile. Nothing is cached between calls, so each
      // call sees the file's current state.
      IFile File = s_FileFactory.GetFileInstance(_path);
      return File.Exists();
    }

    /// <summary>
    /// Copy a file from one path to another.
    /// </summary>
    /// <param name="_sourceFilename">
    /// _sourceFilename - The source file.
    /// </param>
    /// <param name="_destinationFilename">
    /// _destinationFilename - The destination file.
    /// </param>
    public static void Copy(string _sourceFilename, string _destinationFilename)
    {
      IFile File = s_FileFactory.GetFileInstance(_sourceFilename);
      // Overwrite is always true, so an existing destination file is replaced without any error.
      File.CopyTo(_destinationFilename, true);
    }
    

    /// <summary>
    /// Move a file from one path to another.
    /// </summary>
    /// <param name="_sourceFilename">
    /// _sourceFilename - The source file.
    /// </param>
    /// <param name="_destinationFilename">
    /// _destinationFilename - The destination file.
    /// </param>
    public static void Move(string _sourceFilename, string _destinationFilename)
    {
      // This is a copy followed by a delete rather than a rename, and an existing destination is
      // overwritten.
      IFile File = s_FileFactory.GetFileInstance(_sourceFilename);
      File.CopyTo(_destinationFilename, true);
      // Reached only after CopyTo returns. If the copy throws, the source is left where it was.
      File.Delete();
    }

    /// <summary>
    /// Create a file at the specified path and open it for reading and writing.
    /// </summary>
    /// <param name="_path">
    /// _path - The location of the file to create.
    /// </param>
    /// <returns>
    /// A stream to the newly created file.
    /// </returns>
    public static Stream Create(string _path)
    {
      IFile File = (IFile)s_FileFactory.GetFileInstance(_path);
      // Create mode, so an existing file is truncated before new data is written.
      return File.Open(StlAbstraction.FileMode.Create);
    }

    /// <summary>
    /// Open a file at a particular path.
    /// </summary>
    /// <param name="_path">
    /// _path - The path to open a file at.
    /// </param>
    /// <returns>
    /// A Stream to the opened file.
    /// </returns>
    public static Stream Open(string _path)
    {
      //Find the file that is being opened
      IFile File = s_FileFactory.GetFileInstance(_path);
      // Same mode as Create, so a missing file is created instead of raising an error. The stream
      // is read/write.
      return File.Open(StlAbstraction.FileMode.OpenOrCreate);
    }

    /// <summary>
    /// Open a file at a particular path.
    /// </summary>
    /// <param name="_path">
    /// _path - The path to open a file at.
    /// </param>
    /// <param name="_fileMode">
    /// _fileMode - How to access the file.
    /// </param>
    /// <returns>
    /// A Stream to the opened file.
    /// </returns>
    public static Stream Open(string _path, FileMode _fileMode)
    {
      // StandardFile picks the access from the mode: write-only for Append, read/write for every
      // other mode.
      IFile File = s_FileFactory.GetFileInstance(_path);
      return File.Open(_fileMode);
    }

    /// <summary>
    /// Delete the file at a particular path.
    /// </summary>
    /// <param name="_path">
    /// _path - The location of the file to delete.
    /// </param>
    public static void Delete(string _path)
    {
      IFile File = s_FileFactory.GetFileInstance(_path);
      File.Delete();
    }

    /// <summary>
    /// Read all the text from the file path provided.
    /// </summary>
    /// <param name="_path">
    /// _path - The path to the file to read.
    /// </param>
    /// <returns>
    /// The contents of the file at _path.
    /// </returns>
    public static string ReadAllText(string _path)
    {
      IFile File = s_FileFactory.GetFileInstance(_path);
      // With the standard factory, I/O failures arrive as
      // ValleRia.StlAbstraction.Exceptions.IOException wrapping the System.IO exception.
      return File.ReadAllText();
    }

    /// <summary>
    /// Read all the bytes from the file path provided.
    /// </summary>
    /// <param name="_path">
    /// _path - The path to the file to read.
    /// </param>
    /// <returns>
    /// The contents of the file at _path.
    /// </returns>
    public static byte[] ReadAllBytes(string _path)
    {
      IFile File = s_FileFactory.GetFileInstance(_path);
      return File.ReadAllBytes();
    }

    /// <summary>
    /// Write all the text to the file path provided.
    /// </summary>
    /// <param name="_path">
    /// _path - The path to the file to write.
    /// </param>
    /// <param name="_data">
    /// _data - The data to write to the file.
    /// </param>
    public static void WriteAllText(string _path, string _data)
    {
      IFile File = s_FileFactory.GetFileInstance(_path);
      // Replaces any existing content and creates the file if it is missing.
      File.WriteAllText(_data);
    }

    #endregion
  }
}
