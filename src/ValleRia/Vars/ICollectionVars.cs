/*
 * Reads a typed list of vars by ID, on top of typed lookups.
 */
using System.Collections.Generic;

namespace ValleRia.Vars
{
	public interface ICollectionVars : ITypedVarProvider
	{
		IList<T> GetVars<T>(string _id);
	}
}
