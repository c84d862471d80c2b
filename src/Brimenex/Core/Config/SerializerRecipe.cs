/*
 * Publishes one serializer under "serializer". By default it is a JsonSerializer created when the
 * recipe is built.
 */
using Brimenex.Servercomm.Serialization;
using Brimenex.Commands;
using Brimenex.Offline;
using ValleRia.Events;
using Brimenex.Servercomm.Json;
using Brimenex.Servercomm;
using ValleRia.Serialization;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the serializer used for server communication in <see cref="Luminus"/>.
	/// </summary>
	public class SerializerRecipe : AbstractConfigRecipe
	{
		public const string SerializerKey = "serializer";

		public SerializerRecipe () : this (new JsonSerializer ())
		{
		}

		public SerializerRecipe (ISerializer _serializer)
		{
			// Every resolution returns the same captured instance, so all consumers share one
			// serializer.
			m_container[SerializerKey] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return _serializer;
			});
		}
	}
}
