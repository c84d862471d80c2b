/*
 * Wraps one file: existence, deletion, copying, whole-file text and byte reads, text writes, and
 * opening a Stream.
 */
using System.IO;

namespace ValleRia.StlAbstraction
{
	public interface IFile
	{
		bool Exists();
		/// <summary>
		/// FileMode here resolves to ValleRia.StlAbstraction.FileMode, because types in the
		/// enclosing namespace take precedence over the System.IO using directive.
		/// </summary>
		Stream Open( FileMode _fileMode );
		void Delete();
		void CopyTo(string _destinationFilename, bool _overwrite = false);
		void WriteAllText(string _data);
		string ReadAllText();
		byte[] ReadAllBytes();
	}
}
