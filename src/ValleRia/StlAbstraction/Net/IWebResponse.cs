/*
 * Mirrors a web response with a body stream, headers, length, content type and HTTP status, and it
 * can be disposed.
 */
using System.IO;
using System;
using System.Net;
using System.Collections.Specialized;

namespace ValleRia.StlAbstraction.Net
{
	public interface IWebResponse : IDisposable
	{
		Stream GetResponseStream();

		NameValueCollection Headers { get; }
		long ContentLength { get; }
		string ContentType { get; }
		HttpStatusCode StatusCode { get; }
	}
}
