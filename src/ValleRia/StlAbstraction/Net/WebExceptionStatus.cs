namespace ValleRia.StlAbstraction.Net
{
	/// <summary>
	/// Members are in alphabetical order, so CacheEntryNotFound is 0 and the default, and Success
	/// is 17. Convert to System.Net.WebExceptionStatus by name, not by cast.
	/// </summary>
	public enum WebExceptionStatus
	{
		//CacheEntryNotFound
		//An offline request was specified and the requested resource is not in the cache.
		CacheEntryNotFound,
		//ConnectFailure
		//The remote service point could not be contacted at the transport level.
		ConnectFailure,
		//ConnectionClosed
		//The connection was prematurely closed.
		ConnectionClosed,
		//KeepAliveFailure
		//A connection that was expected to be kept alive was closed by the server.
		KeepAliveFailure,
		//MessageLengthLimitExceeded
		//A message was received that exceeded the specified limit when sending a request or receiving a response from the server.
		MessageLengthLimitExceeded,
		//NameResolutionFailure
		//The name resolver service could not resolve the host name.
		NameResolutionFailure,
		//Pending
		//An internal asynchronous request is pending.
		Pending,
		//PipelineFailure
		//The request was a piplined request and the connection was closed before the response was received.
		PipelineFailure,
		//ProtocolError
		//The response received from the server was complete but indicated a protocol-level error. For example, an HTTP protocol error such as 401 Access Denied would use this status.
		ProtocolError,
		//ProxyNameResolutionFailure
		//The name resolver service could not resolve the proxy host name.
		ProxyNameResolutionFailure,
		//ReceiveFailure
		//A complete response was not received from the remote server.
		ReceiveFailure,
		//RequestCanceled
		//The request was canceled, the Abort method was called, or an unclassifiable error occurred. This is the default value for Status.
		RequestCanceled,
		//RequestProhibitedByCachePolicy
		//The request was not permitted by the cache policy. For example, a cache-only policy specified for a request that connects to an Internet resource.
		RequestProhibitedByCachePolicy,
		//RequestProhibitedByProxy
		//This request was not permitted by the proxy.
		RequestProhibitedByProxy,
		//SecureChannelFailure
		//Error in establishing a secure connection, possibly due to unrecognized certificates or unsupported protocols.
		SecureChannelFailure,
		//SendFailure
		//A complete request could not be sent to the remote server.
		SendFailure,
		//ServerProtocolViolation
		//The server response was not a valid HTTP response.
		ServerProtocolViolation,
		//Success
		//No error was encountered.
		Success,
		//Timeout
		//No response was received during the time-out period for a request.
		Timeout,
		//TrustFailure
		//A server certificate could not be validated.
		TrustFailure,
		//UnknownError
		//Currently not implemented. 
		UnknownError
	}
}
