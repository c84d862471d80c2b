/*
 * Event carrying a sequence of file names. The sequence is kept as given, so a lazy enumerable is
 * evaluated each time Files is iterated.
 */
using System.Collections.Generic;
using Brimenex.Core;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class FileListReceived : Event
	{
		public const string EVENT_ID = "FileListReceived";

		private IEnumerable<string> m_files;

		public FileListReceived(IEnumerable<string> _files) : base(EVENT_ID)
		{
			m_files = _files;
		}
		
		public IEnumerable<string> Files { get { return m_files; } }
	}
}
