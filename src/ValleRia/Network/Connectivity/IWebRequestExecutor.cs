using ValleRia.Events;
using ValleRia.StlAbstraction.Net;

namespace ValleRia.Network.Connectivity {
/// <summary>
/// Executes a web request provided as an argument. 
/// Most often used in conjunction with implementations of <see cref="IWebResponseInspector" />.
/// </summary>

public interface IWebRequestExecutor : IEventDispatcher {

	/// <summary>
	/// Executes the request.
	/// </summary>
	/// <param name="_request">the request to execute</param>
	void ExecuteRequest (IWebRequest _request);	// must take method as well as url into account
}
	
}	// ValleRia.Network.Connectivity
