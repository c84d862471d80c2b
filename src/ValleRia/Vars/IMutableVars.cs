/*
 * Adds and removes vars by ID, on top of read access.
 */
namespace ValleRia.Vars
{
	public interface IMutableVars : IVars
	{
		void AddVar(string _id, object _var);
		bool RemoveVar(string _id);
	}
}
