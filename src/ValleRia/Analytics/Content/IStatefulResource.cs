using System.Collections.Generic;

using Brimenex.Resources;

namespace ValleRia.Analytics.Content {

/// <summary>
/// Describes a game resource together with its snip, name and count.
/// </summary>

public interface IStatefulResource {

	/// <summary>
	/// Exposes the resource's snip, its game resource, its name and its count.
	/// </summary>
	ResourceSnip Snip { get; }

	GameResource Resource { get; }

	string Name { get; }

	int Count { get; }

	/// <summary>
	/// Gets the resource as a list of stateful resources.
	/// </summary>
	IList<IStatefulResource> AsList ();
}

} // ValleRia.Analytics.Content
