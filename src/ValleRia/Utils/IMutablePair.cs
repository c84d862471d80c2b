/*
 * Adds setters to IPair's First and Second, hiding the read-only versions with new.
 */
namespace ValleRia.Utils
{
	public interface IMutablePair<T1, T2> : IPair<T1,T2>
	{
		new T1 First { get; set; }
		new T2 Second { get; set; }
	}
}
