namespace ValleRia.Network.Connectivity {

/// <summary>
/// Provides Web requests objects. Abstracts retrieval of any dependencies of 
/// <see cref="IWebRequest" /> implementations.
/// </summary>

public interface IWebRequestFactory {

	/// <summary>
	/// Gets the request.
	/// </summary>
	/// <returns>The request.</returns>
	ValleRia.StlAbstraction.Net.IWebRequest GetRequest ();
}

} // ValleRia.Network.Connectivity
