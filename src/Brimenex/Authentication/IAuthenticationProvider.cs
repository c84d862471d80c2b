using System.Collections.Generic;

namespace Brimenex.Authentication
{
	/// <summary>
	/// Interface for authentication provider, which is essentially a data container.
	/// E.g. For Facebook authentication, this object should contain its name ("Facebook")
	///  and its identifier.
	/// </summary>
	public interface IAuthenticationProvider
	{
		string UniqueProviderId { get; }
		string UniqueId { get; }
		/// <summary>
		/// Metadata maps string keys to string values, so nested data must be flattened or
		/// serialized.
		/// </summary>
		IDictionary<string, string> Metadata { get; }
	}
}
