using ValleRia.Logging;

namespace ValleRia.Vars
{
	/// <summary>
	/// Each getter is a plain cast, so the stored type must match exactly; no widening or narrowing
	/// takes place.
	/// </summary>
	public class PrimitiveVars : DecoratedVars, IPrimitiveVars
	{

		public PrimitiveVars(IMutableVars _vars) : base(_vars)
		{
		}

		/// <summary>
		/// Gets the short with the given ID or the provided fallback value, if the id doesn't exist.
		/// </summary>
		/// <returns>The short or the fallback.</returns>
		public short GetShort(string _id, short _fallback = 0)
		{
			// A value stored as int, as PrimitiveFactory makes for type "int", throws here instead
			// of narrowing to short.
			return GetVar<short>(_id, _fallback);
		}

		/// <summary>
		/// Gets the int with the given ID or the provided fallback value, if the id doesn't exist.
		/// </summary>
		/// <returns>The int or the fallback.</returns>
		public int GetInt(string _id, int _fallback = 0)
		{
			return GetVar<int>(_id, _fallback);
		}

		/// <summary>
		/// Gets the long with the given ID or the provided fallback value, if the id doesn't exist.
		/// </summary>
		/// <returns>The long or the fallback.</returns>
		public long GetLong(string _id, long _fallback = 0)
		{
			return GetVar<long>(_id, _fallback);
		}

		/// <summary>
		/// Gets the float with the given ID or the provided fallback value, if the id doesn't exist.
		/// </summary>
		/// <returns>The float or the fallback.</returns>
		public float GetFloat(string _id, float _fallback = 0f)
		{
			// A stored double, e.g. from type "double", throws here; it is not converted to float.
			return GetVar< float >(_id, _fallback);
		}

		/// <summary>
		/// Gets the double with the given ID or the provided fallback value, if the id doesn't exist.
		/// </summary>
		/// <returns>The double or the fallback.</returns>
		public double GetDouble(string _id, double _fallback = 0d)
		{
			return GetVar<double>(_id, _fallback);
		}

		/// <summary>
		/// Gets the decimal with the given ID or the provided fallback value, if the id doesn't exist.
		/// </summary>
		/// <returns>The decimal or the fallback.</returns>
		public decimal GetDecimal(string _id, decimal _fallback = 0m)
		{
			// PrimitiveFactory makes no decimals, so only values stored as decimal by other means
			// can be read here.
			return GetVar< decimal >(_id, _fallback);
		}

		/// <summary>
		/// Gets the bool with the given ID or the provided fallback value, if the id doesn't exist.
		/// </summary>
		/// <returns>The bool or the fallback.</returns>
		public bool GetBool(string _id, bool _fallback = false)
		{
			// PrimitiveFactory has no bool type either; a bool must have been stored by other
			// means.
			return GetVar<bool>(_id, _fallback);
		}

		/// <summary>
		/// Gets the string with the given ID or the provided fallback value, if the id doesn't exist.
		/// </summary>
		/// <returns>The string or the fallback.</returns>
		public string GetString(string _id, string _fallback = null)
		{
			return GetVar<string>(_id, _fallback);
		}
	}
}
