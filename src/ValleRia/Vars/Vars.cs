using System;
using System.Collections.Generic;

namespace ValleRia.Vars
{
	/// <summary>
	/// Serves as a singleton container of vars for convenience.
	/// </summary>
	public static class Vars
	{
		//==============================================
		// Private
		//==============================================

		// The static ivars instance.
		private static BaseVars s_vars;

		//==============================================
		// Public
		//==============================================

		static Vars()
		{
			// Built once by the static constructor and never replaced; every static call shares
			// this one container.
			s_vars = new BaseVars();
		}
			
		/// <summary>
		/// Gets the container with all the vars.
		/// </summary>
		public static BaseVars Container
		{
			get
			{
				return s_vars;
			}
		}

		/// <summary>
		/// Get the var with the given id. This will throw an exception, if the var doesn't exist.
		/// </summary>
		public static object Get(string _id)
		{
			return s_vars.GetVar(_id);
		}

		/// <summary>
		/// Gets the var with the given id. If the var doesn't exist, the fallback value is returned.
		/// </summary>
		public static object Get(string _id, object _fallback)
		{
			return s_vars.GetVar(_id, _fallback);
		}

		/// <summary>
		/// Get the var with the given id. This will throw an exception, if the var doesn't 
		/// exist or the var type cannot be converted to the generic type.
		/// </summary>
		public static T Get<T>(string _id)
		{
			return s_vars.GetVar<T>(_id);
		}

		/// <summary>
		/// Gets the var with the given id. Will try to convert the var to the given type. 
		/// If the var doesn't exist or the var type cannot be converted to the generic type, 
		/// the fallback value is returned.
		/// </summary>
		public static T Get<T>(string _id, object _fallback)
		{
			return s_vars.GetVar<T>(_id, _fallback);
		}

		public static string String(string _id, string _fallback = null)
		{
			// Without a fallback, each shortcut returns its type's zero, or null for strings, when
			// the id is missing.
			return Get<string>(_id, _fallback);
		}

		public static int Int(string _id, int _fallback = 0)
		{
			return Get<int>(_id, _fallback);
		}

		public static float Float(string _id, float _fallback = 0)
		{
			return Get<float>(_id, _fallback);
		}

		public static double Double(string _id, double _fallback = 0)
		{
			return Get<double>(_id, _fallback);
		}

		public static short Short(string _id, short _fallback = 0)
		{
			return Get<short>(_id, _fallback);
		}

		public static long Long(string _id, long _fallback = 0)
		{
			return Get<long>(_id, _fallback);
		}

		public static uint Uint(string _id, uint _fallback = 0)
		{
			// The three Uint overloads are chosen by the fallback's type, so a ushort or ulong
			// fallback also sets the result type, e.g. Uint(id, (ushort)5) returns a ushort.
			return Get<uint>(_id, _fallback);
		}

		public static ushort Uint(string _id, ushort _fallback = 0)
		{
			return Get<ushort>(_id, _fallback);
		}

		public static ulong Uint(string _id, ulong _fallback = 0)
		{
			return Get<ulong>(_id, _fallback);
		}

		public static IList<T> List<T>(string _id)
		{
			// Unlike the other getters, a missing list falls back to a new empty list on each
			// call.
			return Get< IList<T> >(_id, new List<T>());
		}

		/// <summary>
		/// Determines whether the var with the given ID exists.
		/// </summary>
		/// <returns><c>true</c> if the var exists; otherwise, <c>false</c>.</returns>
		public static bool Exists(string _id)
		{
			return s_vars.VarExists(_id);
		}

		/// <summary>
		/// Determines whether the var with the given ID exists.
		/// </summary>
		/// <returns><c>true</c> if the var exists; otherwise, <c>false</c>.</returns>
		public static bool Exists<T>(string _id)
		{
			return s_vars.VarExists<T>(_id);
		}

		/// <summary>
		/// Adds the var with the given id. If it already exists and the var is registered as unique, 
		/// then the new var will override the existing var. If it is not registered as unique,
		/// an exception will be thrown.
		/// </summary>
		/// <param name="_id">ID.</param>
		/// <param name="_var">Var.</param>
		public static void Add(string _id, object _var)
		{
			s_vars.AddVar(_id, _var);
		}

		/// <summary>
		/// Removes the var with the given id. Returns whether this object contained the ID.
		/// </summary>
		public static bool Remove(string _id)
		{
			return s_vars.RemoveVar(_id);
		}
	}
}
