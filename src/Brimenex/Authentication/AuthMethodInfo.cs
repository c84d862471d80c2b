/*
 * Holds a mutable record of an auth method name, a provider ID and serialized metadata. It can
 * turn that record into SerializationData as a three-entry dictionary. The setters let updaters
 * change the record in place, for example by replacing Meta.
 */
using ValleRia.Serialization;
using System.Collections.Generic;

namespace Brimenex.Authentication
{
	/// <summary>
	/// Auth method info contains an auth method name, unique ID which identifies
	/// authentication provider, and serialized metadata.
	/// </summary>
	public class AuthMethodInfo : IReadonlyAuthMethodInfo, ISerializable
	{
		/// <summary>
		/// These keys name the entries in the dictionary that GetSerializationData produces.
		/// </summary>
		private const string MethodKey = "method";
		private const string IdKey = "id";
		private const string MetadataKey = "metadata";

		private string m_method;
		private string m_uuid;
		private string m_metaSerialized;

		public AuthMethodInfo (string _method, string _uuid, string _meta)
		{
			m_method = _method;
			m_uuid = _uuid;
			m_metaSerialized = _meta;
		}

		/// <summary>
		/// Meta starts as an empty string, not null, so metadata is given but empty.
		/// </summary>
		public AuthMethodInfo (string _method, string _uuid)
			: this(_method, _uuid, string.Empty)
		{ }

		public string Method {
			get {
				return m_method;
			}
			set {
				m_method = value;
			}
		}

		public string UUID {
			get {
				return m_uuid;
			}
			set {
				m_uuid = value;
			}
		}

		public string Meta {
			get {
				return m_metaSerialized;
			}
			set {
				m_metaSerialized = value;
			}
		}

		public override string ToString ()
		{
			return string.Format ("[AuthMethodInfo: Method={0}, UUID={1}, Meta={2}]", Method, UUID, Meta);
		}

		#region ISerializable implementation
		/// <summary>
		/// Each property value goes in exactly as it is, including null. For example, ("fb", "42")
		/// gives method=fb, id=42 and metadata set to an empty string.
		/// </summary>
		public SerializationData GetSerializationData ()
		{
			Dictionary<string, object> data = new Dictionary<string, object> () {
				{ MethodKey, Method },
				{ IdKey, UUID },
				{ MetadataKey, Meta }
			};

			return new SerializationData (data);
		}
		#endregion
	}
}
