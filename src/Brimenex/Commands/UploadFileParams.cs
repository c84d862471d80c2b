/*
 * Maps file names to file paths for an upload. The constructor copies the given dictionary, and
 * Add replaces the path of an existing name instead of throwing.
 */
using System.Collections.Generic;

namespace Brimenex.Commands
{
	public class UploadFileParams: AbstractCommandParams
	{
		readonly private IDictionary<string, string> m_files;

		public UploadFileParams() : this(new Dictionary<string, string>())
		{
		}

		public UploadFileParams(IDictionary<string, string> _files)
		{
			m_files = new Dictionary<string, string>(_files);
		}


		public void Add(string _fileName, string _path)
		{
			m_files[_fileName] = _path;
		}

		public IEnumerable<KeyValuePair<string, string>> Files
		{
			get
			{
				return m_files;
			}
		}

		
	}
}
