/*
 * Picks the active auth method that comes first in a priority list of method names.
 */
using System.Collections.Generic;

namespace Brimenex.Authentication
{
	public class PriorityAuthMethodProvider : ISelectedAuthMethodProvider
	{
		private IList<string> m_methodPriority;
		private IAuthStorage m_authStorage;

		public PriorityAuthMethodProvider (IList<string> _methodPriority, IAuthStorage _authStorage)
		{
			m_methodPriority = _methodPriority;
			m_authStorage = _authStorage;
		}

		#region IAuthMethodProvider implementation

		public AuthMethodInfo AuthenticationInfo
		{
			get {
				// The outer loop goes over priorities, so priority order wins over storage order.
				// For example, with priority [a, b] and active methods [b, a], the result is a.
				// When no name matches, the result is null.
				foreach (var method in m_methodPriority)
				{
					foreach (var info in Storage.ActiveMethods)
					{
						if (info.Method == method)
						{
							return info;
						}
					}
				}

				return null;
			}
		}

		public IDictionary<string, string> Metadata
		{
			get {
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
