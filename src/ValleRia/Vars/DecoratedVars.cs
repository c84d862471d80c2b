using System;

using ValleRia.Logging;

namespace ValleRia.Vars
{
	/// <summary>
	/// The base class of the various var container providers with added 
	/// type support on the getter methods. The actual implementation
	/// is delegated to an IMutableVars object, set via the constructor.
	/// </summary>
	public class DecoratedVars : IMutableVars
	{
		//===================================
		// Private
		//===================================

		private IMutableVars m_vars;

		//===================================
		// Public
		//===================================

		/// <summary>
		/// Constructor.
		/// </summary>
		public DecoratedVars(IMutableVars _vars)
		{
			// All storage goes to this instance; this class only adds typed reads on top.
			m_vars = _vars;
		}
			
		//===================================
		// Public
		//===================================

		public object GetVar(string _id)
		{
			return m_vars.GetVar(_id);
		}

		public object GetVar(string _id, object _fallback)
		{
			return m_vars.GetVar(_id, _fallback);
		}

		public bool VarExists(string _id)
		{
			return m_vars.VarExists(_id);
		}

		public void AddVar(string _id, object _var)
		{
			m_vars.AddVar(_id, _var);
		}

		public bool RemoveVar(string _id)
		{
			return m_vars.RemoveVar(_id);
		}

		/// <summary>
		/// Gets the var with the given ID or throws an exception, if the id doesn't exist.
		/// Depending on T, the var may need to be converted. If that conversion is not possible,
		/// an invalid cast exception is thrown as well.
		/// </summary>
		public T GetVar<T>(string _id)
		{
			try
			{
				object obj = m_vars.GetVar(_id); 
				// A plain unboxing cast, not a conversion: a boxed int read as long or float
				// throws InvalidCastException.
				return (T) obj;
			}
			catch(InvalidCastException e)
			{
				Logger.Error("Invalid type for var:" + _id);
				// Logged and rethrown, so callers still receive the exception.
				throw e;
			}
		}

		/// <summary>
		/// Gets the var with the given id or the provided fallback value, if the id doesn't exist.
		/// Depending on T, the var may need to be converted. If that conversion is not possible,
		/// an invalid cast exception is thrown as well.
		/// </summary>
		/// <returns>The var or the fallback.</returns>
		/// <param name="_id">The var ID.</param>
		/// <param name="_fallback">The value to return if the the var with the ID isn't available.</param>
		/// <typeparam name="T">The expected var type.</typeparam>
		public T GetVar<T>(string _id, T _fallback)
		{
			try
			{
				// The fallback does not cover a type mismatch: a stored value of another type
				// still throws here.
				object obj = m_vars.GetVar(_id, _fallback); 
				return (T) obj;
			}
			catch(InvalidCastException e)
			{
				Logger.Error("Invalid type for var:" + _id);
				throw e;
			}
		}
	}
}
