/*
 * Gives an IFile for a path string.
 */
namespace ValleRia.StlAbstraction
{
	public interface IFileFactory
	{
		IFile GetFileInstance( string _path );
	}
}
