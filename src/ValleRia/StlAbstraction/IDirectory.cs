/*
 * Checks, creates, deletes and lists the contents of one directory; Delete takes a recursive flag.
 */
namespace ValleRia.StlAbstraction
{
	public interface IDirectory
	{
		bool Exists();
		void Create();
		void Delete(bool _recursive);
		string[] GetFiles();
		string[] GetDirectories();
	}
}
