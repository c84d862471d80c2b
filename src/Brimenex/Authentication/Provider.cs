using System.Collections.Generic;

namespace Brimenex.Authentication
{
	/// <summary>
	/// Auth provider instance representing some authentication method (like Facebook or AppStore).
	/// It contains specific auth provider ID (Facebook App ID for example) and unique player ID.
	/// Same uniqueID can be used with different providers, but providerID is always unique for given auth provider.
	/// </summary>
	public class Provider : IAuthenticationProvider
	{
		private string m_providerID;
		private string m_uuid;
		private IDictionary<string, string> m_metadata;

		/// <summary>
		/// The metadata dictionary is kept by reference, so later changes by the caller show
		/// through Metadata.
		/// </summary>
		public Provider (string _providerID, string _uuid, IDictionary<string, string> _meta)
		{
			m_providerID = _providerID;
			m_uuid = _uuid;
			m_metadata = _meta;
		}

		/// <summary>
		/// Gives a fresh empty metadata map so Metadata is not null.
		/// </summary>
		public Provider (string _providerID, string _uuid)
			: this(_providerID, _uuid, new Dictionary<string, string> ())
		{ }

		#region IAuthenticationProvider implementation

		public string UniqueProviderId {
			get {
				return m_providerID;
			}
		}

		public string UniqueId {
			get {
				return m_uuid;
			}
		}

		public IDictionary<string, string> Metadata {
			get {
				return m_metadata;
			}
		}

		#endregion

		/// <summary>
		/// Both IDs are null; code reading UniqueProviderId or UniqueId must allow for null. Each
		/// call builds a new instance with its own empty metadata, so instances are not shared.
		/// </summary>
		public static Provider NullProvider ()
		{
			return new Provider (null, null, new Dictionary<string, string> ());
		}
	}
}
