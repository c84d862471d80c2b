using ValleRia.Events;
using ValleRia.StlAbstraction.Net;
using ValleRia.Network.Connectivity.Events;
using System.Net;

namespace ValleRia.Network.Connectivity
{
	/// <summary>
	///   Implementation of an <see cref="IWebResponseInspector"/> to inspect the status code of a given 
	///   web response. 
	/// 
	///   This class is able to broadcast the inspection results through events of <see cref="WebResponseInspectionComplete"/> event.
	///   
	///   Note: This implementation does not apply for the async methods for reading the response from the web request.
	/// </summary>
	/// <since>Dec 17, 2014</since>
	public class WebResponseInspectorStatus : EventDispatcher, IWebResponseInspector
	{
		/// <summary>
		/// The expected status code for the response
		/// </summary>
		private HttpStatusCode m_status;

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="_status">The expected <see cref="HttpStatusCode"/> for the web response </param>
		/// <since>Dec 17, 2014</since>
		public WebResponseInspectorStatus(HttpStatusCode _status)
		{
			this.m_status = _status;
		}

		#region IWebResponseInspector implementation

		/// <inheritdoc/>
		public void ValidateResponse(IWebResponse _response)
		{
			// Only do potential response content comparisons when the response is intact
			if (_response != null)
			{
				// Only an exact match counts. For example, if OK is expected, a redirect or
				// NoContent status is treated as invalid.
				bool valid = _response.StatusCode == m_status;

				// Broadcast response
				BroadcastResponse(valid);
			}
			else
			{
				BroadcastResponse(false);
			}
		}

		#endregion

		#region IEventDispatcher implementation
		/// <summary>
		/// Broadcast the response to all listeners.
		/// </summary>
		/// <param name="_valid">If the status code was correct or not.</param>
		private void BroadcastResponse(bool _valid)
		{
			DispatchEvent(new WebResponseInspectionComplete(_valid));
		}
		#endregion
	}
}
