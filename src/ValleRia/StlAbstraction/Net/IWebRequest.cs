/*
 * Mirrors a web request: a body stream, synchronous or asynchronous response retrieval, and
 * settable headers, cache policy, method, length, type and timeout.
 */
using System;
using System.IO;
using System.Net.Cache;
using System.Collections.Specialized;

namespace ValleRia.StlAbstraction.Net
{
	public interface IWebRequest
	{
		Stream GetRequestStream();
		IWebResponse GetResponse();
		IAsyncResult BeginGetResponse(AsyncCallback _callback, Object _state);
		/// <summary>
		/// EndGetResponse takes the IAsyncResult that BeginGetResponse returned, completing that
		/// pair.
		/// </summary>
		IWebResponse EndGetResponse(IAsyncResult _asyncResult);

		NameValueCollection Headers { get; set; }
		RequestCachePolicy CachePolicy { get; set; }
		string Method { get; set; }
		Uri RequestUri { get; }
		long ContentLength { get; set; }
		string ContentType { get; set; }
		int Timeout { get; set; }
	}
}
