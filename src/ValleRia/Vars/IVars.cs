using System;

namespace ValleRia.Vars
{
	/// <summary>
	/// Untyped var lookup by ID with an optional fallback, plus an existence check.
	/// </summary>
	public interface IVars
	{
		object GetVar(String _id);
		object GetVar(String _id, object _fallback);
		bool VarExists(String _id);
	}
}
