using System.Collections.Generic;
using Brimenex.Resources;

namespace Brimenex.State {

/// <summary>
/// A generic interface that provides basic interface for resource collections.
/// </summary>
public interface IResourceCollection {

	// Add/Remove resources

	void AddResource (UserResourceSnip _snip);
	/// <summary>
	/// Adds every resource held in another collection to this one.
	/// </summary>
	void AddResources(IResourceCollection _collection);
	bool RemoveResource (string _resourceName);

	void RemoveAllResources ();

	// Count
	int SetResourceCount (string _resourceName, int _count);
	/// <summary>
	/// Changes the count by the given amount and returns an int, unlike setting the count outright.
	/// </summary>
	int AddResourceCount (string _resourceName, int _addCount);
	int GetResourceCount(string _resourceName);

	// Get
	UserResourceSnip GetResource (string _resourceName);

	// Querying

	bool HasResource (string _resourceName);
	/// <summary>
	/// Asks whether every named resource is present, while the method below asks whether at least
	/// one is.
	/// </summary>
	bool HasAllResources(IEnumerable<string> _resourceNames);
	bool HasAnyResource(IEnumerable<string> _resourceNames);

	/// <summary>
	/// Queries whether the collection holds no resources at all.
	/// </summary>
	bool IsEmpty ();
	string[] GetAllResourceNames ();
}

} // Brimenex.State
