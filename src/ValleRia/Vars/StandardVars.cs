using System.Collections.Generic;

namespace ValleRia.Vars
{
	/// <summary>
	/// Has the most accessible API and can be used for convenience. Not performance optimized.
	/// </summary>
	public class StandardVars : DecoratedVars, IStandardVars
	{
		//======================================
		// Private
		//======================================

		private PrimitiveVars m_primitives;
		private CollectionVars m_collections;

		//======================================
		// Public
		//======================================

		/// <summary>
		/// Constructor.
		/// </summary>
		public StandardVars(IMutableVars _vars) : base(_vars)
		{
			// Both helpers wrap the same inner vars as this object, so all three views read and
			// write one store.
			m_primitives = new PrimitiveVars(_vars);
			m_collections = new CollectionVars(_vars);
		}

		//======================================
		// IPrimitiveVars
		//======================================

		public short GetShort(string _id, short _fallback = 0)
		{
			// Delegated, so the exact-type cast rules of PrimitiveVars apply to every getter here.
			return m_primitives.GetShort(_id, _fallback);
		}

		public int GetInt(string _id, int _fallback = 0)
		{
			return m_primitives.GetInt(_id, _fallback);
		}

		public long GetLong(string _id, long _fallback = 0)
		{
			return m_primitives.GetLong(_id, _fallback);
		}

		public float GetFloat(string _id, float _fallback = 0f)
		{
			return m_primitives.GetFloat(_id, _fallback);
		}

		public double GetDouble(string _id, double _fallback = 0d)
		{
			return m_primitives.GetDouble(_id, _fallback);
		}

		public decimal GetDecimal(string _id, decimal _fallback = 0m)
		{
			return m_primitives.GetDecimal(_id, _fallback);
		}

		public bool GetBool(string _id, bool _fallback = false)
		{
			return m_primitives.GetBool(_id, _fallback);
		}

		public string GetString(string _id, string _fallback = null)
		{
			return m_primitives.GetString(_id, _fallback);
		}

		//======================================
		// ICollectionVars
		//======================================

		/// <summary>
		/// Gets the vars with the given ID and parses it to a list of the given type. If not found, 
		/// null will return.
		/// </summary>
		/// <returns>The vars as list.</returns>
		public IList<T> GetVars<T>(string _id)
		{
			// A missing id gives null here, unlike Vars.List, which falls back to an empty list.
			return m_collections.GetVars<T>(_id);
		}
	}
}
