/*
 * IDirectory for one path that forwards each operation to System.IO.Directory. Create, Delete,
 * GetFiles and GetDirectories rewrap System.IO.IOException as the library IOException, with
 * message "IO error" and the original as inner exception. Other exceptions pass through unchanged.
 */
using System;
using System.IO;

namespace ValleRia.StlAbstraction {
	/// <summary>
	/// The path belongs to this instance.
	/// </summary>
	public class StandardDirectory : IDirectory {
		private string m_Path;

		public StandardDirectory(string _path) {
		    m_Path = _path;
		}

		/// <summary>
		/// Changing the path retargets this instance for all later calls.
		/// </summary>
		public string DirectoryPath { 
			get { return m_Path; }
			set { m_Path = value; }
		}

		public bool Exists() {
			try {
				// System.IO.Directory.Exists returns false instead of throwing for missing or
				// invalid paths.
				return System.IO.Directory.Exists(m_Path);
			} catch(Exception){
				throw;
			}
		}

		public void Create() {
			try {
				System.IO.Directory.CreateDirectory(m_Path);
			} catch(IOException e) {
				throw new StlAbstraction.Exceptions.IOException("IO error", e);
			} catch(Exception) {
				throw;
			}
		}

		public void Delete(bool _recursive)
		{
			try {
				// DirectoryNotFoundException derives from System.IO.IOException, so a missing path
				// is rewrapped too.
				System.IO.Directory.Delete(m_Path, _recursive);
			} catch(IOException e) {
				throw new StlAbstraction.Exceptions.IOException("IO error", e);
			} catch(Exception) {
				throw;
			}
		}
		
		/// <summary>
		/// Retrieves all the files in the path directory
		/// </summary>
		public string[] GetFiles() {
			try {
				return System.IO.Directory.GetFiles(m_Path);
			} catch(IOException e) {
				throw new StlAbstraction.Exceptions.IOException("IO error", e);
			} catch(Exception) {
				throw;
			}
		}

		public string[] GetDirectories()
		{
			try
			{
				return System.IO.Directory.GetDirectories(m_Path);
			}
			catch(IOException e)
			{
				throw new StlAbstraction.Exceptions.IOException("IO error", e);
			}
			catch(Exception)
			{
				throw;
			}
		}
	}
}
