/*
 * Pairs a response status with a list of game resources that can grow through AddResource, and
 * serializes the list under the "resources" key.
 */
using System.Collections;
using System.Collections.Generic;

using ValleRia.Serialization;

using Brimenex.Resources;
using Brimenex.Servercomm;

namespace Brimenex.Servercomm {
	public class ServerResponseResources : ServerResponseBasic {
		private List<GameResource> m_resources;

		public ServerResponseResources(
			ServerResponseStatus _status,
			List<GameResource> _resources
		) : base(_status) {
			m_resources = _resources;
		}

		/// <summary>
		/// Appends to the same list object passed to the constructor, so a caller holding that list
		/// sees the new entry.
		/// </summary>
		public void AddResource(GameResource _resource) {
			m_resources.Add(_resource);
		}

		public List<GameResource> Resources {
			get {
				return m_resources;
			}
		}

		public override SerializationData GetSerializationData ()
		{
			IDictionary data = base.GetSerializationData().Data as IDictionary;

			data.Add("resources", m_resources);

			return new SerializationData(data);
		}
	}
}
