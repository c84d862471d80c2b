/*
 * Generic var lookup by ID, with or without a fallback value.
 */
using System;

namespace ValleRia.Vars
{
	public interface ITypedVarProvider
	{
		T GetVar<T> (String _id);
		T GetVar<T> (String _id, T _fallback) ;
	}
}
