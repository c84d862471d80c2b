using System.Collections.Generic;

using DeltaDNA;


namespace ValleRia.Analytics.Content {

/// <summary>
/// Provides a way to convert any <see cref="IStatefulResource">stateful resource</see> to a 
/// <see cref="DeltaDNA.Product" /> object.
/// </summary>

public interface IDeltaDNAProductCreator {

	/// <summary>
	/// Creates a <see cref="DeltaDNA.Product" /> out of the resources provided.
	/// </summary>
	/// <returns>the product created</returns>
	/// <param name="_resources">the resources to use for the creation</param>
	Product ParseResources (IList<IStatefulResource> _resources);
}

} // ValleRia.Analytics.Content
