/*
 * Builds a LocalUser from a serialized data string.
 */
namespace ValleRia.Social
{
	public interface ILocalUserParser
	{
		LocalUser CreateUser(string _serializedData);
	}
}
