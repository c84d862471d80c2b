using ValleRia.Events;
using ValleRia.StlAbstraction.Net;
using System;

namespace ValleRia.Network.Connectivity.Events
{
	/// <summary>
	/// Event that is fired by an <see cref="IWebRequestExecutor" /> when the actual <see cref="IWebRequest" />
	/// has been executed successfully. A simple status code is usually not generating an exception. This case is
	/// still to be handled by an <see cref="IWebResponseInspector" />
	/// </summary>
	/// <since>Dec 17, 2014</since>
	public class WebRequestComplete : Event
	{
		/// <summary>
		/// The Event ID for this event.
		/// </summary>
		public const string EVENT_ID = "WebRequestComplete";

		#region Fields
		// Implementation note: We need member vars here and not just pure event data, because we cannot pass the event
		// to a delegate call (async) directly. Therefore we need to pass these parameters directly.

		/// <summary>
		/// <see cref="Response"/>
		/// </summary>
		private IWebResponse m_response;

		/// <summary>
		/// <see cref="Exception"/>
		/// </summary>
		private Exception m_exception;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="WebRequestComplete"/> class.
		/// </summary>
		/// <param name="_response">The actual response blown up in an object.</param>
		/// <param name="_exception">Optional exception.</param>
		public WebRequestComplete(IWebResponse _response, Exception _exception = null) : base(EVENT_ID)
		{
			// A failed request carries a null response together with an exception. Listeners check
			// the exception before using the response.
			this.m_response = _response;
			this.m_exception = _exception;
		}

		/// <summary>
		/// Gets the <see cref="IWebResponse"/> of the completed web request.
		/// </summary>
		/// <value>The wrapped response for this request.</value>
		/// <since>Dec 22, 2014</since>
		public IWebResponse Response
		{
			get { return m_response; }
		}

		/// <summary>
		/// Gets potential exceptions that might have occurred.
		/// </summary>
		/// <value>The exception.</value>
		/// <since>Dec 22, 2014</since>
		public Exception Exception
		{
			get { return m_exception; }
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return string.Format("[WebRequestComplete: Response={0}, Exception={1}]", Response, Exception);
		}
	}
}
