/*
 * Supplies the ISerializer instance through a single property.
 */
namespace ValleRia.Serialization
{
	public interface ISerializerFactory
	{
		ISerializer Serializer { get; }
	}
}
