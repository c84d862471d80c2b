using ValleRia.Events;

using ValleRia.StlAbstraction.Net;

namespace ValleRia.Network.Connectivity {
/// <summary>
/// Inspects the correctness and validity of a web response. The type of inspections
/// depends on the implementation.
/// </summary>

public interface IWebResponseInspector : IEventDispatcher {

	/// <summary>
	/// Validates the response.
	/// </summary>
	/// <param name="_response">the response to validate</param>
	void ValidateResponse (IWebResponse _response);
}

} // ValleRia.Network
