using ValleRia.Events;
using ValleRia.StlAbstraction.Net;
using System;
using System.IO;
using ValleRia.Network.Connectivity.Events;

namespace ValleRia.Network.Connectivity
{
	/// <summary>
	///   Implementation of an <see cref="IWebResponseInspector"/> to inspect the response string of a given 
	///   web response with a given string.
	/// 
	///   This class is able to broadcast the inspection results through events of <see cref="WebResponseInspectionComplete"/> event.
	///   
	///   Note: This implementation does not apply for the async methods for reading the response from the web request.
	/// </summary>
	/// <since>Dec 17, 2014</since>
	public class WebResponseInspectorResponseString : EventDispatcher, IWebResponseInspector
	{
		#region Fields

		/// <summary>
		/// The response string to use for inspection or matching
		/// </summary>
		private string m_responseString;

		/// <summary>
		/// The matching mode to use to decide if the expected <see cref="m_responseString"/>
		/// matches the given web response data.
		/// </summary>
		private ContentMatchingType m_matchingType;

		#endregion
		/// <summary>
		/// Initializes a new instance of the <see cref="WebResponseInspectorResponseString"/> class.
		/// </summary>
		/// <param name="_responseString">The response string that is expected be retrieved by the web request. Representation
		///   of a web response that will be considered valid. This can mean that it must fit exactly or contain a substring.</param>
		/// <param name="_matchingType">The <see cref="ContentMatchingType"/> to determine a valid response. SEt to Equals for exact
		///   string match and Contains to that the expected string is contained somewhere in the web response in a successful request</param>
		/// <since>Dec 17, 2014</since>
		public WebResponseInspectorResponseString(string _responseString, ContentMatchingType _matchingType = ContentMatchingType.Equals)
		{
			m_responseString = _responseString;
			m_matchingType = _matchingType;
		}

		#region IWebResponseInspector implementation

		/// <inheritdoc/>
		public void ValidateResponse(IWebResponse _response)
		{
			// A null response counts as invalid, and validation still sends a result, so the
			// detector always gets an answer.
			if (_response != null)
			{
				// Get the stream and stream reader
				using (Stream dataStream = _response.GetResponseStream())
				{
					// The whole body is read before the connectivity result goes out.
					StreamReader reader = new StreamReader(dataStream);

					// Read the content.
					string responseFromServer = reader.ReadToEnd();

					// Broadcast response
					BroadcastResponse(MatchesResponse(responseFromServer));
				}
			}
			else
			{
				BroadcastResponse(false);
			}
		}

		#endregion

		/// <summary>
		/// Returns whether the given response string matches the expectations
		/// dependending on the chosen matching mode in the <see cref="ValidateResponse(IWebResponse)"/> method.
		///
		/// <seealso cref="m_matchingType"/>
		/// </summary>
		/// <param name="_str">The response string to match against</param>
		/// <returns><code>true</code> if a match, <code>false</code> if not for the given string</returns>
		/// <exception cref="ArgumentOutOfRangeException">If an unknown matching type is specified (e.g. unknown value)</exception>
		private bool MatchesResponse(string _str)
		{
			switch (m_matchingType)
			{
				case ContentMatchingType.Equals:
					// An Equals match is exact and case-sensitive, so surrounding whitespace or a
					// newline makes it fail.
					return _str == m_responseString;
				case ContentMatchingType.Contains:
					// In Contains mode, Contains throws if the expected string is null.
					return _str.Contains(m_responseString);
				default:
					// An enum value outside the known cases throws here.
					throw new ArgumentOutOfRangeException();
			}
		}

		#region IEventDispatcher implementation

		/// <summary>
		/// Broadcast the response to all listeners.
		/// </summary>
		/// <param name="_valid">If a match with the expected data has been found or not.</param>
		private void BroadcastResponse(bool _valid)
		{
			DispatchEvent(new WebResponseInspectionComplete(_valid));
		}
		#endregion
	}
}
