/*
 * Wraps an IAuthenticationProvider so it can be serialized, passing its IDs and metadata through
 * unchanged; GetSerializationData stores them under the keys "method", "id" and "metadata".
 */
using System.Collections.Generic;
using ValleRia.Serialization;

namespace Brimenex.Authentication
{
	public class SerializableAuthenticationProvider : ISerializableAuthenticationProvider
	{
		private IAuthenticationProvider m_provider;

		public SerializableAuthenticationProvider(IAuthenticationProvider _provider)
		{
			m_provider = _provider;
		}

		public override int GetHashCode()
		{
			return m_provider.GetHashCode();
		}

		/// <summary>
		/// Two wrappers compare by their inner providers; any other object is compared against the
		/// inner provider directly, so a wrapper can equal the raw provider it holds. GetHashCode
		/// also comes from the inner provider, keeping the two consistent.
		/// </summary>
		public override bool Equals(object _other)
		{
			if (_other is SerializableAuthenticationProvider)
			{
				return m_provider.Equals((_other as SerializableAuthenticationProvider).m_provider);
			}
			return m_provider.Equals(_other);
		}

		public string UniqueProviderId
		{
			get { return m_provider.UniqueProviderId; }
		}

		public string UniqueId
		{
			get { return m_provider.UniqueId; }
		}

		public IDictionary<string, string> Metadata
		{
			get { return m_provider.Metadata; }
		}

		private const string MethodKey = "method";
		private const string IdKey = "id";
		private const string MetadataKey = "metadata";

		public SerializationData GetSerializationData()
		{
			return new SerializationData(
				new Dictionary<string, object>
				{
					{ MethodKey, UniqueProviderId },
					{ IdKey, UniqueId },
					{ MetadataKey, Metadata }
				}
			);
		}
	}
}
