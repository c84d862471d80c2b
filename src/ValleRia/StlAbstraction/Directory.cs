using System.IO;
using ValleRia.StlAbstraction.Exceptions;

namespace ValleRia.StlAbstraction
{
	/// <summary>
	/// Abstraction of C# System.IO.Directory
	/// </summary>
	public class Directory
	{
		/// <summary>
		/// Chosen once in the static constructor. Every static call creates a new IDirectory for
		/// its path.
		/// </summary>
		private static IDirectoryFactory s_DirectoryFactory;

		static Directory()
		{	
			s_DirectoryFactory = DirectoryFactoryMethod.GetDirectoryFactory();
		}

		public Directory() {}

		public static bool Exists(string _path)
		{
			IDirectory libStruct = s_DirectoryFactory.GetDirectoryInstance(_path);
			return libStruct.Exists();
		}

		public static void CreateDirectory(string _path)
		{
			IDirectory libStruct = s_DirectoryFactory.GetDirectoryInstance(_path);
			libStruct.Create();
		}

		public static void Delete(string _path, bool _recursive)
		{
			IDirectory libStruct = s_DirectoryFactory.GetDirectoryInstance(_path);
			libStruct.Delete(_recursive);
		}
		
		public static string[] GetFiles(string _path)
		{
			IDirectory libStruct = s_DirectoryFactory.GetDirectoryInstance(_path);
			return libStruct.GetFiles();
		}

		/// <summary>
		/// Copies the entire _sourcePath directory to _targetPath
		/// </summary>
		/// <param name="_sourcePath">Directory to copy from</param>
		/// <param name="_targetPath">Directory path to copy to</param>
		/// <param name="_recursive">If true will copy all the files in root and subtree directories, otherwise only files in the root</param>
		public static void Copy(string _sourcePath, string _targetPath, bool _recursive)
		{
			IDirectory sourceLibStruct = s_DirectoryFactory.GetDirectoryInstance(_sourcePath);
			
			// The target is created if it is absent, so copying into an existing directory merges
			// into it.
			if(!Exists(_targetPath))
			{
				CreateDirectory(_targetPath);
			}

			//Copy all of the files at root
			foreach(string currentTargetFile in sourceLibStruct.GetFiles())
			{
				string fileName = Path.GetFileName(currentTargetFile);
				// File.Copy without overwrite, so an existing file with the same name throws
				// IOException and stops the copy partway.
				File.Copy(currentTargetFile, Path.Combine(_targetPath , fileName));
			}
			
 			if(_recursive)
			{
				//Copy the entire sub tree
				foreach(string directoryPath in sourceLibStruct.GetDirectories())
				{
					string dirName = Path.GetFileName(directoryPath);
					// The destination path for the subdirectory, e.g. target "out" and source
					// "src/a" gives "out/a".
					string targetTreePath = Path.Combine(_targetPath, dirName);
					string treeName = Path.GetFileName(targetTreePath);
					// Strips the last occurrence of the name, e.g. "out/a" gives "out/". The
					// parent already exists, so CreateDirectory is harmless here.
					string parentPath = targetTreePath.Substring(0, targetTreePath.LastIndexOf(treeName));
					CreateDirectory(parentPath);

					// The recursion passes _recursive through, so the whole subtree is copied
					// depth-first.
					Copy(directoryPath, targetTreePath, _recursive);
				}
			}
		}
	}
}
