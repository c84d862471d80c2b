/*
 * Offers a Sleep that takes a timeout in milliseconds.
 */
namespace ValleRia.StlAbstraction
{
	public interface IThreadUtils
	{
		void Sleep(int _millisecondsTimeout);
	}
}
