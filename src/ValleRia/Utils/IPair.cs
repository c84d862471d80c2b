/*
 * A read-only pair of two typed values.
 */
namespace ValleRia.Utils
{
	public interface IPair<T1, T2>
	{
		T1 First { get; }
		T2 Second { get; }
	}
}
