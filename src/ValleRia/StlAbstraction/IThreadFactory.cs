/*
 * Creates an IThread that will run the given ThreadMethod.
 */
namespace ValleRia.StlAbstraction
{
	public interface IThreadFactory
	{
		IThread Create(ThreadMethod _threadMethod);
	}
}
