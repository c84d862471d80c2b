/*
 * Contract tracking which auth methods are active now and which were used before, each keyed by a
 * method string.
 */
using System.Collections.Generic;

namespace Brimenex.Authentication
{
	public interface IAuthStorage
	{
		IList<AuthMethodInfo> ActiveMethods { get; }
		IList<AuthMethodInfo> PastMethods { get; }

		bool MethodIsNowActive(string _method);
		bool MethodIsNowInactive(string _method);
		bool MethodHasEverBeenActive(string _method);
		/// <summary>
		/// Returns the method's info and reports through _active whether that method is currently
		/// active.
		/// </summary>
		AuthMethodInfo GetMethodInfo(string _method, out bool _active);

		void ActivateMethod(string _method, string _uuid);
		void DeactivateMethod(string _method);
		void DeactivateAllMethods();
	}
}
