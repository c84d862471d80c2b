/*
 * Contract that attaches a serialized metadata string to a given auth method info.
 */
namespace Brimenex.Authentication
{
	public interface IAuthMetaUpdater
	{
		void UpdateMeta(AuthMethodInfo _info, string _serializedData);
	}
}
