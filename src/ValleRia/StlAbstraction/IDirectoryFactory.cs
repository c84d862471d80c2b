/*
 * Gives an IDirectory for a path string.
 */
namespace ValleRia.StlAbstraction
{
	public interface IDirectoryFactory
	{
		IDirectory GetDirectoryInstance(string _path);
	}
}
