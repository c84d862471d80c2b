namespace ValleRia.Network.Connectivity
{
	using System;
	using ValleRia.Events;
	using ValleRia.StlAbstraction.Net;

	/// <summary>
	/// Represents the passed state from one call to a web request (begin-end) if the
	/// execution is done via an async call.
	/// </summary>
	public class RequestState
	{
		public IWebRequest Request;

		public RequestState()
		{
			Request = null;
		}
	}

	/// <summary>
	///  <see cref="IWebRequestExecutor"/> implementation for using web API asynchronous
	///  and therefore not blocking because of an <see cref="IWebRequest.GetResponse"/> call without
	///  a previous getting the result signalization via <see cref="IWebRequest.BeginGetResponse"/>.
	///  
	///  This class also sends events for capturing response or exceptions via the <see cref="Events.WebRequestComplete"/> event .
	/// </summary>
	/// <since>Dec 17, 2014</since>
	public class AsyncWebRequestExecutor : EventDispatcher, IWebRequestExecutor
	{
		public AsyncWebRequestExecutor()
		{
		}

		#region IWebRequestExecutor Implementation

		/// <inheritdoc/>
		public void ExecuteRequest(IWebRequest _request)
		{
			// Create the request state
			RequestState requestState = new RequestState();
			requestState.Request = _request;

			// Begin the call with an async callback
			try
			{
				// A synchronous throw from BeginGetResponse is reported as a failed result, the
				// same as one thrown in the callback.
				_request.BeginGetResponse(FinishWebRequest, requestState);
			}
			catch (Exception ex)
			{
				// Pass errors to the listeners (in this case Response being null I suppose)
				BroadcastResponse(null, ex);
			}
		}

		/// <summary>
		/// Completes an async web request with the begin call <see cref="BeginGetResponse"/> to the
		/// given request, passes the response to the listeners.
		/// </summary>
		/// <param name="_result">
		///   A status indicator <see cref="IAsyncResult"/> for connecting the done request with the call to this method.
		///   This object contains the corresponding <see cref="RequestState"/> holding the actual <see cref="IWebRequest"/> instance.
		/// </param>
		private void FinishWebRequest(IAsyncResult _result)
		{
			// AsyncState is the RequestState passed to BeginGetResponse, so the cast matches what
			// ExecuteRequest supplies.
			RequestState requestState = (RequestState)_result.AsyncState;
			IWebRequest request = requestState.Request;
			try
			{
				// The response is disposed once dispatch returns. Listeners must read it during
				// dispatch, for example through a synchronous inspector.
				using (IWebResponse response = request.EndGetResponse(_result))
				{
					BroadcastResponse(response);
				}
			}
			catch (Exception ex)
			{
				// Pass errors to the listeners (in this case Response being null I suppose)
				BroadcastResponse(null, ex);
			}
		}

		/// <summary>
		/// Broadcasts the response to any associated listeners.
		/// </summary>
		/// <remarks>This only happens after a request has succeeded.</remarks>
		/// <param name="_response">The response object.</param>
		/// <param name="_exception">Reflects exceptions too.</param>
		private void BroadcastResponse(IWebResponse _response, Exception _exception = null)
		{
			// This can run on a worker thread when it is reached from the async callback.
			DispatchEvent(new Events.WebRequestComplete(_response, _exception));
		}

		#endregion
	}
}
