using ValleRia.Events;
using ValleRia.StlAbstraction.Net;
using System;

namespace ValleRia.Network.Connectivity
{
	/// <summary>
	///  <see cref="IWebRequestExecutor"/> implementation for using web API synchronous and therefore blocking
	///  because of the invoking this call within a use of the <see cref="IWebRequest.GetResponse"/> method.
	/// 
	///  This class also sends events for capturing response or exceptions via a <see cref="Events.WebRequestComplete"/>
	///  event.
	/// </summary>
	/// <since>Dec 17, 2014</since>
	public class SyncWebRequestExecutor : EventDispatcher, IWebRequestExecutor
	{
		public SyncWebRequestExecutor()
		{
		}

		#region IWebRequestExecutor implementation

		/// <inheritdoc/>
		public void ExecuteRequest(IWebRequest _request)
		{
			try
			{
				// Read response synchronously and blockingly
				IWebResponse response = _request.GetResponse();

				// Pass the retrieved response to the listeners
				BroadcastResponse(response);
			}
			catch (WebException ex)
			{
				// Pass errors to the listeners (in this case Response being null I suppose)
				BroadcastResponse(null, ex);
			}
		}

		#endregion

		/// <summary>
		/// Broadcasts the response to any associated listeners.
		/// </summary>
		/// <remarks>This only happens after a request has succeeded.</remarks>
		/// <param name="_response">The response object.</param>
		/// <param name="_exception">Optionally representing exceptions too</param>
		private void BroadcastResponse(IWebResponse _response, Exception _exception = null)
		{
			DispatchEvent(new Events.WebRequestComplete(_response, _exception));
		}
	}
}
