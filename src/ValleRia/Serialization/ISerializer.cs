/*
 * Turns an ISerializable or raw SerializationData into a string.
 */
namespace ValleRia.Serialization
{
	public interface ISerializer
	{
		string Serialize( ISerializable _toBeSerialized );
		string Serialize( SerializationData _toBeSerialized );
	}
}
