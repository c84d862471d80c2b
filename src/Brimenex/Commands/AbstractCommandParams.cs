/*
 * Base for command parameter objects; by default it serializes to data wrapping null.
 */
using ValleRia.Serialization;

namespace Brimenex.Commands
{
	public class AbstractCommandParams : ISerializable
	{
		public AbstractCommandParams()
		{
		}

		public virtual SerializationData GetSerializationData()
		{
			return new SerializationData(null);
		}
	}
	
}
