using System;
using System.IO;

namespace ValleRia.StlAbstraction
{
  /// <summary>
  /// A wrapper around the System File object.
  /// </summary>
  public class StandardFile : IFile
  {
    #region Fields

    /// <summary>
    /// The fully qualified path of the abstracted file.
    /// </summary>
    private string m_Path;

    #endregion

    #region Constructor

    /// <summary>
    /// Create a new wrapper around a System.IO.File.
    /// </summary>
    /// <param name="_path">
    /// _path - The fully qualified path of the file to abstract.
    /// </param>
    public StandardFile(string _path)
    {
      // The path is stored as given. Nothing is checked until a method runs, so a bad path fails
      // on first use.
      m_Path = _path;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Read / write, gets and sets the path of the file.
    /// </summary>
    public string FilePath
    {
      get { return m_Path; }
      // Changing the path retargets every later call made on this instance.
      set { m_Path = value; }
    }

    #endregion

    #region Functions

    /// <summary>
    /// Check if a file exists at a particular path.
    /// </summary>
    /// <returns>
    /// True if a file exists; false otherwise.
    /// </returns>
    public bool Exists()
    {
      try
      {
        // File.Exists returns false instead of throwing for missing, invalid or inaccessible
        // paths, so there is nothing to wrap here.
        return System.IO.File.Exists(m_Path);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Open the file at the described path using the given mode.
    /// </summary>
    /// <returns>
    /// A Stream to the opened file.
    /// </returns>
    public System.IO.Stream Open(FileMode _fileMode)
    {
      // The conversion sits outside the try, so an unmapped mode escapes as an unwrapped
      // ArgumentOutOfRangeException.
      System.IO.FileMode sysFileMode = ConvertFileMode(_fileMode);
      System.IO.FileAccess fileAccess = GetAccessMode(sysFileMode);

      try
      {
        return System.IO.File.Open(m_Path, sysFileMode, fileAccess);
      }
      catch (IOException ex)
      {
        // Only IOException and its subclasses, such as FileNotFoundException, are wrapped.
        // UnauthorizedAccessException and other errors reach the outer catch.
        throw new ValleRia.StlAbstraction.Exceptions.IOException("IO error", ex);
      }
      catch (Exception ex)
      {
        // A bare throw rethrows the exception unchanged and keeps its original stack trace.
        throw;
      }
    }

    /// <summary>
    /// Delete the file described by the path.
    /// </summary>
    public void Delete()
    {
      try
      {
        // System.IO does not throw when the file is missing but its directory exists, so repeated
        // deletes are allowed.
        System.IO.File.Delete(m_Path);
      }
      catch (IOException ex)
      {
        throw new ValleRia.StlAbstraction.Exceptions.IOException("IO error", ex);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Copies this file to the destination. With _overwrite false, an existing destination raises
    /// IOException, which is wrapped like the other I/O failures.
    /// </summary>
    public void CopyTo(string _destinationFilename, bool _overwrite)
    {
      try
      {
        FileInfo sourceFile = new FileInfo(m_Path);
        sourceFile.CopyTo(_destinationFilename, _overwrite);
      }
      catch (IOException ex)
      {
        throw new ValleRia.StlAbstraction.Exceptions.IOException("IO error", ex);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Write all the text data to this files path.
    /// </summary>
    /// <param name="_data">
    /// _data - The data to write.
    /// </param>
    public void WriteAllText(string _data)
    {
      try
      {
        System.IO.File.WriteAllText(m_Path, _data);
      }
      catch (IOException ex)
      {
        throw new ValleRia.StlAbstraction.Exceptions.IOException("IO error", ex);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Read all the text data to this files path.
    /// </summary>
    /// <returns>
    /// The text data.
    /// </returns>
    public string ReadAllText()
    {
      try
      {
        return System.IO.File.ReadAllText(m_Path);
      }
      catch (IOException ex)
      {
        throw new ValleRia.StlAbstraction.Exceptions.IOException("IO error", ex);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Read all the byte data from this files path.
    /// </summary>
    /// <returns>
    /// The byte data.
    /// </returns>
    public byte[] ReadAllBytes()
    {
      try
      {
        return System.IO.File.ReadAllBytes(m_Path);
      }
      catch (IOException ex)
      {
        throw new ValleRia.StlAbstraction.Exceptions.IOException("IO error", ex);
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// A one-to-one mapping onto System.IO.FileMode. Any value outside the six cases, for example
    /// an integer cast to the enum, reaches the throw below.
    /// </summary>
    private System.IO.FileMode ConvertFileMode(FileMode _mode)
    {
      switch (_mode)
      {
        case FileMode.Append:
          return System.IO.FileMode.Append;

        case FileMode.Create:
          return System.IO.FileMode.Create;

        case FileMode.CreateNew:
          return System.IO.FileMode.CreateNew;

        case FileMode.Open:
          return System.IO.FileMode.Open;

        case FileMode.OpenOrCreate:
          return System.IO.FileMode.OpenOrCreate;

        case FileMode.Truncate:
          return System.IO.FileMode.Truncate;
      }
      throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// System.IO accepts FileMode.Append only together with FileAccess.Write and throws
    /// ArgumentException for ReadWrite. That is why this one mode is narrowed.
    /// </summary>
    private FileAccess GetAccessMode(System.IO.FileMode _fileMode)
    {
      if (_fileMode == System.IO.FileMode.Append)
      {
        return FileAccess.Write;
      }

      // Every other mode, including Open, asks for ReadWrite, so a read-only file cannot be opened
      // through this wrapper.
      return FileAccess.ReadWrite;
    }

    #endregion
  }
}
