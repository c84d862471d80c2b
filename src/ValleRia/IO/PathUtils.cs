/*
 * Path helpers: Combine folds System.IO.Path.Combine over its parts from left to right, and a
 * directory listing is filtered by the first character of each file name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ValleRia.StlAbstraction;

namespace ValleRia.IO {
	public static class PathUtils {
		public static string Combine(IList<string> _paths) {
			return Combine(_paths.ToArray());
		}

		public static string Combine(params string[] _paths) {
			// No parts give an empty string and a single part is returned as is; "a", "b", "c"
			// becomes a, b and c joined by the platform separator.
			if (_paths.Length == 0) {
				return string.Empty;
			}

			if (_paths.Length == 1) {
				return _paths[0];
			}

			var path = _paths[0];

			for (int i = 1; i < _paths.Length; ++i) {
				path = System.IO.Path.Combine(path, _paths[i]);
			}
			return path;
		}

		public static IEnumerable<string> GetRegularFileNamesInDirectory(string _path) {
			// Keeps names whose first character is a lowercase ASCII letter or a digit, so names
			// starting with a dot, an underscore or an uppercase letter are left out.
			return Directory.GetFiles(_path).Select(x => System.IO.Path.GetFileName(x)).Where(x => (Regex.Matches(x.Substring(0,1), "[a-z0-9]").Count > 0));
		}
	}
}
