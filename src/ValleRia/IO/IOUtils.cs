using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ValleRia.IO {
	/// <summary>
	/// Set of utils for file and directories.
	/// </summary>
	public static class IOUtils {
		//------------------------------------------------------------------//
		// FILES															//
		//------------------------------------------------------------------//
		/// <summary>
		/// Does the given file exist?
		/// </summary>
		public static bool FileExists(string _path) {
			return File.Exists(_path);
		}

		/// <summary>
		/// Writes a file at the specified path with the specified content.
		/// If the file doesn't exist, it will be created. If it exists, it will be
		/// overwritten.
		/// </summary>
		public static void WriteFile(string _path, string _content) {
			// Existing content is replaced, not appended. The folder must already exist, otherwise
			// DirectoryNotFoundException is thrown.
			File.WriteAllText(_path, _content);
		}

		/// <summary>
		/// Reads the contents of a text file.
		/// </summary>
		/// <returns>The contents of the file as a string.</returns>
		public static string ReadFile(string _path) {
			return File.ReadAllText(_path);
		}

		//------------------------------------------------------------------//
		// DIRECTORIES														//
		//------------------------------------------------------------------//
		/// <summary>
		/// Gets the paths of all the files contained in the given directory.
		/// </summary>
		public static IList<string> GetFiles(string _path) {
			// Only the top level is listed, with no recursion. A missing directory throws
			// DirectoryNotFoundException.
			return Directory.GetFiles(_path).ToList();
		}

		/// <summary>
		/// Gets the paths of all the directories contained in the given directory.
		/// </summary>
		public static IList<string> GetDirectories(string _path) {
			return Directory.GetDirectories(_path).ToList();
		}

		/// <summary>
		/// Does the given directory exist?
		/// </summary>
		public static bool DirectoryExists(string _path) {
			return Directory.Exists(_path);
		}

		/// <summary>
		/// Creates a directory.
		/// </summary>
		public static void CreateDirectory(string _path) {
			// Also creates any missing parent folders. Nothing happens if the directory already
			// exists.
			Directory.CreateDirectory(_path);
		}

		//------------------------------------------------------------------//
		// PATHS															//
		//------------------------------------------------------------------//
		/// <summary>
		/// Combines a bunch of strings into one path.
		/// </summary>
		/// <returns>The combined path.</returns>
		/// <param name="_paths">Collection of paths to be combined.</param>
		public static string CombinePaths(params string[] _paths) {
			// End cases
			if(_paths.Length == 0) return string.Empty;
			// A single element is returned as given, without the Path.Combine null check.
			if(_paths.Length == 1) return _paths[0];

			// Do it!
			string path = _paths[0];
			for(int i = 1; i < _paths.Length; i++) {
				// If a later part is rooted, Path.Combine discards everything before it. For
				// example, combining "a" with "/b" gives "/b".
				path = Path.Combine(path, _paths[i]);
			}
			return path;
		}
	}
}
