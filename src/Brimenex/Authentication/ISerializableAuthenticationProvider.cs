using ValleRia.Serialization;

namespace Brimenex.Authentication
{
	/// <summary>
	/// An authentication provider that can be serialized into a server request.
	/// </summary>
	public interface ISerializableAuthenticationProvider : IAuthenticationProvider, ISerializable
	{
	}
}
