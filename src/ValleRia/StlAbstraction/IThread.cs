/*
 * A cancellable thread handle with start, join and a settable cancelled flag.
 */
namespace ValleRia.StlAbstraction
{
	public interface IThread
	{
		bool IsCancelled { get;set; }

		void Cancel();
		void Start();
		void Join();
	}
}
