using System.Net;

namespace ValleRia.StlAbstraction.Net
{
	/// <summary>
	/// Maps System.Net statuses onto the library's own WebExceptionStatus enum of the same names.
	/// </summary>
	public static class WebExceptionStatusFactory
	{
		/// <summary>
		/// This is obviously a hack, as I probably shouldn't be exposing the raw enum type from the System.Net class to client code. But this is still a good base for the factory pattern of Classes/Enums I will develop in the future
		/// </summary>
		public static WebExceptionStatus Create(System.Net.WebExceptionStatus _status) {
			switch(_status) {
			case System.Net.WebExceptionStatus.ConnectFailure: return WebExceptionStatus.ConnectFailure;
			case System.Net.WebExceptionStatus.MessageLengthLimitExceeded: return WebExceptionStatus.MessageLengthLimitExceeded;
			case System.Net.WebExceptionStatus.Pending: return WebExceptionStatus.Pending;
			case System.Net.WebExceptionStatus.RequestCanceled: return WebExceptionStatus.RequestCanceled;
			case System.Net.WebExceptionStatus.SendFailure: return WebExceptionStatus.SendFailure;
			case System.Net.WebExceptionStatus.Success: return WebExceptionStatus.Success;
			case System.Net.WebExceptionStatus.UnknownError: return WebExceptionStatus.UnknownError;
			case System.Net.WebExceptionStatus.CacheEntryNotFound: return WebExceptionStatus.CacheEntryNotFound;
			case System.Net.WebExceptionStatus.ConnectionClosed: return WebExceptionStatus.ConnectionClosed;
			case System.Net.WebExceptionStatus.KeepAliveFailure: return WebExceptionStatus.KeepAliveFailure;
			case System.Net.WebExceptionStatus.NameResolutionFailure: return WebExceptionStatus.NameResolutionFailure;
			case System.Net.WebExceptionStatus.PipelineFailure: return WebExceptionStatus.PipelineFailure;
			case System.Net.WebExceptionStatus.ProtocolError: return WebExceptionStatus.ProtocolError;
			case System.Net.WebExceptionStatus.ProxyNameResolutionFailure: return WebExceptionStatus.ProxyNameResolutionFailure;
			case System.Net.WebExceptionStatus.ReceiveFailure: return WebExceptionStatus.ReceiveFailure;
			case System.Net.WebExceptionStatus.RequestProhibitedByCachePolicy: return WebExceptionStatus.RequestProhibitedByCachePolicy;
			case System.Net.WebExceptionStatus.RequestProhibitedByProxy: return WebExceptionStatus.RequestProhibitedByProxy;
			case System.Net.WebExceptionStatus.SecureChannelFailure: return WebExceptionStatus.SecureChannelFailure;
			case System.Net.WebExceptionStatus.ServerProtocolViolation: return WebExceptionStatus.ServerProtocolViolation;
			case System.Net.WebExceptionStatus.Timeout: return WebExceptionStatus.Timeout;
			case System.Net.WebExceptionStatus.TrustFailure: return WebExceptionStatus.TrustFailure;
			// Any status not listed maps to ConnectFailure instead of throwing, so callers cannot
			// tell unmapped statuses from real connect failures.
			default: return WebExceptionStatus.ConnectFailure;
				// Rather than throw an exception, we return a reasonable default, ConnectFailure
			}
		}
	}
}
