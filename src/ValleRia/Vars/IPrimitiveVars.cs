/*
 * Typed getters for eight primitive kinds, matching the eight IDs in PrimitiveTypes; each fallback
 * is optional and defaults to 0, false or null.
 */
using System;

namespace ValleRia.Vars
{
	public interface IPrimitiveVars : ITypedVarProvider
	{
		short   GetShort   (String _id, short   _fallback = 0);
		int     GetInt     (String _id, int     _fallback = 0);
		long    GetLong    (String _id, long    _fallback = 0);
		float   GetFloat   (String _id, float   _fallback = 0);
		double  GetDouble  (String _id, double  _fallback = 0);
		decimal GetDecimal (String _id, decimal _fallback = 0);
		bool    GetBool    (String _id, bool    _fallback = false);
		String  GetString  (String _id, String  _fallback = null);
	}
}
