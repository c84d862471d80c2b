using System;
using System.IO;

namespace Brimenex.Commands.Executable.Online
{
	public static class StreamUtils
	{
		/// <summary>
		/// Copies the stream in chunks of the given size and reports the size of each chunk written.
		/// </summary>
		public static void CopyTo(this Stream _source, Stream _destination, Action<int> _onChunkWritten, int _bufferSize)
		{
			byte[] buffer = new byte[_bufferSize];
			int read;
			while ((read = _source.Read(buffer, 0, buffer.Length)) > 0) {
				_destination.Write(buffer, 0, read);
				_onChunkWritten(read);
			}
		}
	}
}
