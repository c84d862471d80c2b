/*
 * Contract for a registry of resources keyed by string ID, supporting add, remove, lookup,
 * existence checks and filtering by trait.
 */
using System.Collections.Generic;

namespace Brimenex.Resources
{
	public interface IResourceMgr
	{
		void AddResource(GameResource _resource);
		bool RemoveResource(string _resourceID);
		GameResource GetResource(string _resourceID);
		bool HasResource(string _resourceID);
		Dictionary<string, GameResource> getAllResources();
		List<GameResource> GetResourcesByTrait(string _trait);
	}
}
