/*
 * Lets an object hand its state to a serializer as SerializationData.
 */
namespace ValleRia.Serialization
{
	public interface ISerializable
	{
		SerializationData GetSerializationData();
	}
}
