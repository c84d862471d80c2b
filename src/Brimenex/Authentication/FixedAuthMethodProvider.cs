/*
 * Selects one fixed auth method by name and looks up its info in the given IAuthStorage each time
 * it is read.
 */
using System.Collections.Generic;

namespace Brimenex.Authentication
{
	public class FixedAuthMethodProvider : ISelectedAuthMethodProvider
	{
		private string m_method;
		private IAuthStorage m_authStorage;

		public FixedAuthMethodProvider (string _method, IAuthStorage _authStorage)
		{
			m_method = _method;
			m_authStorage = _authStorage;
		}

		#region IAuthMethodProvider implementation

		public AuthMethodInfo AuthenticationInfo
		{
			get { 
				bool res;
				// The info is returned only when the storage reports success through res;
				// otherwise the result is null.
				var method = Storage.GetMethodInfo (m_method, out res);
				return res ? method : null;
			}
		}

		public IDictionary<string, string> Metadata
		{
			get {
				// This provider never supplies metadata.
				return null;
			}
		}

		#endregion

		private IAuthStorage Storage
		{
			get {
				return m_authStorage;
			}
		}
	}
}
