/*
 * Base for commands that talk to the game server over HTTP: a subclass builds a request with
 * GetRequest, may turn it into a form POST with SendPost, then reads and parses the reply with
 * GetFromServer. Each request carries the game id and device id from the shared identification
 * provider, plus the user token when one is set. Parsed replies whose status is neither OK nor
 * FAIL, and network failures mapped by HandleWebException, go through HandleErrorResponse, which
 * logs them and raises a ServerError event. The caller then gets null, so a null result means the
 * error has already been reported.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.Events;
using Brimenex.Authentication;
using Brimenex.DeviceInfo;
using Brimenex.GameMetrics;
using Brimenex.Transactions;
using ValleRia.StlAbstraction.Net;
using ValleRia.Logging;
using ValleRia.Serialization;
using ValleRia.Events;
using ValleRia.Utils;

namespace Brimenex.Commands.Executable.Online {
	public abstract class BasicOnlineCommand : BasicExecutableCommand {
		#region Class variables
		protected IIdentificationInfoProvider m_idProvider;
		protected IServerResponseParserFactory m_parserFactory;
		protected IHttpRequestFactory m_requestFactory;
		
		#endregion
		
		public BasicOnlineCommand(BasicCommand _cmd, IEventDispatcher _eventDispatcher, IIdentificationInfoProvider _idProvider, IServerResponseParserFactory _parserFactory, IHttpRequestFactory _requestFactory) : base(_cmd, _eventDispatcher)
		{
			m_idProvider = _idProvider;
			m_parserFactory = _parserFactory;
			m_requestFactory = _requestFactory;
		}
		
		#region Request helper methods
		
		/// <summary>
		/// Starts every request as a GET. SendPost later switches the same object to POST, so the
		/// headers set here are kept for both.
		/// </summary>
		protected IWebRequest GetRequest(string _uri)
		{
			IWebRequest req = m_requestFactory.NewRequest(_uri);
			req.Method = "GET";
			req.Headers["X-game-uuid"] = m_idProvider.GameId;
			req.Headers["X-device-udid"] = m_idProvider.DeviceId;
			// A fixed timestamp at the earliest possible point. Under HTTP conditional-request
			// rules the server then treats any content as modified and sends a full body rather
			// than an empty 304.
			req.Headers["If-Modified-Since"] = "Thu, 01 Jan 1970 00:00:01 GMT";
			
			// An empty token means no user is known yet, so the header is left out rather than
			// sent blank.
			if (m_idProvider.UserToken != String.Empty) {
				req.Headers["X-user-token"] = m_idProvider.UserToken;
			}
			
			return req;
		}
		
		/// <summary>
		/// Returns true once the body is written. A WebException is reported through
		/// HandleWebException and gives false, so GetFromServerWithPost skips reading a reply.
		/// </summary>
		protected bool SendPost(IWebRequest _req, Dictionary<string, string> _data)
		{
			Logger.Info("SendPost() called");
			
			// Encode the data
			Encoding encoding = RequestEncodingHelper.GetEncoding();
			string encodingCharset = RequestEncodingHelper.Charset;
			string requestBody = _data.ToQueryString();
			
			// Setup HTTP request
			_req.ContentType = "application/x-www-form-urlencoded; " + encodingCharset;
			_req.Method = "POST";
			// ContentLength must equal the bytes written below, so both use the byte count from
			// the same single-byte encoding supplied by RequestEncodingHelper.
			_req.ContentLength = encoding.GetByteCount(requestBody);
			
			Logger.Debug("<color=red>Send POST, uri: <b><color=#aaaadd>" + _req.RequestUri + "</color></b>, data: <b><color=#aaaadd>" + requestBody + "</color></b>, headers: <b><color=#aaaadd>" + _req.Headers.Dump() + "</color></b></color>");
			
			try {
				// Send POST request
				using(Stream requestStream = _req.GetRequestStream()) {
					using(StreamWriter requestStreamWriter = new StreamWriter(requestStream, encoding)) {
						// The third argument is a character count. It matches the byte count only
						// because the encoding maps characters to single bytes.
						requestStreamWriter.Write(requestBody, 0, encoding.GetByteCount(requestBody));
					}
				}
				
				return true;
			} catch (WebException webException) {
				HandleWebException(webException, "Error sending the POST request");
				return false;
			}
		}
		
		/// <summary>
		/// With the `as` cast, a reply of another response type yields null, just like a failure.
		/// </summary>
		protected T GetFromServer<T>(IWebRequest _request) where T : ServerResponseBasic
		{
			return GetFromServer(_request) as T;
		}
		
		/// <summary>
		/// Reads the whole body as text and parses it with the parser chosen for this command. It
		/// returns the result only for OK or FAIL status, so FAIL replies reach the caller to
		/// handle, while every other status is reported here and gives null.
		/// </summary>
		protected ServerResponseBasic GetFromServer(IWebRequest _request)
		{
			try {
				using(IWebResponse response = _request.GetResponse())
				using(Stream responseStream = response.GetResponseStream())
				using(StreamReader readStream = new StreamReader(responseStream)) {
					IServerResponseParser parser = m_parserFactory.GetParser(m_basicCommand);
					
					string result = readStream.ReadToEnd();
					
					ServerResponseBasic responseParams = parser.ParseResponse(result);
					
					// GET requests are logged only here, since SendPost already logged POST
					// requests before sending them.
					if (_request.Method == "GET") {
						Logger.Debug("<color=red>Send GET, uri: <color=#77A206><b>" + _request.RequestUri + "</b></color>, headers: <color=#ffffff>" + _request.Headers.Dump() + "</color></color>");
					}
					
					Luminus.Logger.Debug("<color=red>Server response for command: <b><color=#8F5AA2>" + m_basicCommand.type + "</color></b> is: <b><color=#ffffff>" + result + "</color></b>, request headers: <color=#000000>" + _request.Headers.Dump() + "</color></color>");
					
					if (responseParams == null) {
						Luminus.Logger.Warning("Parsed server response is null");
						
						return null;
					}
					
					if (responseParams.Status != ServerResponseStatus.OK && responseParams.Status != ServerResponseStatus.FAIL) {
						HandleErrorResponse(responseParams);
						
						return null;
					}
					
					return responseParams;
				}
			} catch (System.Net.ProtocolViolationException _e) {
				Luminus.Logger.Error("Error getting a response (protocol violation)", new Dictionary<string, object>() { {"exception", _e} });
				
				return null;
			} catch (WebException webException) {
				HandleWebException(webException, "Error getting a response (web exception)");
				
				return null;
			}
		}
		
		protected ServerResponseBasic GetFromServerWithPost(IWebRequest _req, Dictionary<string, string> _data)
		{
			if (SendPost(_req, _data)) {
				return GetFromServer(_req);
			}
			
			return null;
		}
		
		#endregion
		
		#region Error/exception handling
		/// <summary>
		/// Logs the status at a level set by its severity, then raises ServerError. It passes
		/// DispatchAndWait a test that matches an ErrorHandled event whose Error is this same
		/// ServerError, so some listener must answer with one. Transaction.RequestGameMetrics does
		/// this on its own dispatcher.
		/// </summary>
		public virtual void HandleErrorResponse(ServerResponseBasic _response)
		{
			const string response_received = "Server response status: ";
			
			var additionalParams = new Dictionary<string, object>() {
				{ "brimenex:basic-command", m_basicCommand }
			};
			string message = response_received + _response.Status;
			
			switch (_response.Status) {
			case ServerResponseStatus.INVALID_REQUEST:
			case ServerResponseStatus.INVALID_GAME_ID:
			case ServerResponseStatus.INVALID_DEVICE_ID:
			case ServerResponseStatus.SERVER_ERROR:
			case ServerResponseStatus.NOT_RESOLVED:
			case ServerResponseStatus.GO_OFFLINE:
			case ServerResponseStatus.NO_CONNECTION:
				Luminus.Logger.Error(message, additionalParams);
				break;
			case ServerResponseStatus.FAIL:
				Luminus.Logger.Warning(message, additionalParams);
				break;
			// Statuses not listed, OK among them, are only logged at info level.
			default:
				Luminus.Logger.Info(message, additionalParams);
				break;
			}
			
			ServerError errorEvent = new ServerError(m_basicCommand, _response);
			
			DispatchHelper<ErrorHandled>.DispatchAndWait(m_eventDispatcher, errorEvent, _ev => _ev.Error == errorEvent);
		}
		
		/// <summary>
		/// Lets a subclass return a richer response type for the synthetic errors that
		/// HandleWebException creates.
		/// </summary>
		protected virtual ServerResponseBasic CreateErrorResponse(ServerResponseStatus _status)
		{
			return new ServerResponseBasic(_status);
		}
		
		protected virtual void HandleWebException(WebException _webException, string _logMessage)
		{
			Luminus.Logger.Error(_logMessage, 
			                     new Dictionary<string, object>() { { "exception", _webException } });
			
			// Example: a Timeout becomes NO_CONNECTION and a ProtocolError becomes SERVER_ERROR.
			// Statuses not listed here are only logged, with no ServerError raised.
			switch (_webException.Status) {
			case WebExceptionStatus.ProtocolError:
			case WebExceptionStatus.ServerProtocolViolation:
				HandleErrorResponse(CreateErrorResponse(ServerResponseStatus.SERVER_ERROR));
				break;
			case WebExceptionStatus.ConnectFailure:
			case WebExceptionStatus.ConnectionClosed:
			case WebExceptionStatus.NameResolutionFailure:
			case WebExceptionStatus.ProxyNameResolutionFailure:
			case WebExceptionStatus.ReceiveFailure:
			case WebExceptionStatus.RequestProhibitedByProxy:
			case WebExceptionStatus.SendFailure:
			case WebExceptionStatus.Timeout:
			case WebExceptionStatus.UnknownError:
				HandleErrorResponse(CreateErrorResponse(ServerResponseStatus.NO_CONNECTION));
				break;
			}
		}
		#endregion
	}
}
