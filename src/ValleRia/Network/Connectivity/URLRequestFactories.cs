using ValleRia.StlAbstraction.Net;
using ValleRia.Tick;
using System;
using System.Net.Cache;

namespace ValleRia.Network.Connectivity {
	/// <summary>
	/// A factory that stores a single IWebRequest, i.e. all calls to GetRequest will return the same <see cref="IWebRequest"/>.
	/// </summary>
	public class CachedURLRequestFactory : IWebRequestFactory{

		/// <summary>
		/// One request instance is created up front and shared by every GetRequest caller. Changes
		/// a decorator makes to it persist across calls.
		/// </summary>
		private IWebRequest m_request;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Network.CachedURLRequestFactory"/> class.
		/// </summary>
		/// <param name="_url">URL.</param>
		public CachedURLRequestFactory(string _url) {
			// The request is created once in the constructor, so a bad URL fails here rather than
			// on first use.
			m_request = WebRequestFactoryMethod.Get().Create(_url);
		}

		/// <summary>
		/// Gets the request.
		/// </summary>
		/// <returns>The request.</returns>
		public IWebRequest GetRequest() {
			return m_request;
		}
	}

	/// <summary>
	/// Decorates another <see cref="IWebRequestFactory"/> and ensures that the <see cref="IWebRequest"/>s
	/// it returns store no request cache. E.g. every call to Post or Get on such a web request will not
	/// found any cached result for the URL.
	/// </summary>
	public class ResetRequestFactory : IWebRequestFactory {

		private IWebRequestFactory m_decoratedFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Network.ResetRequestFactory"/> class.
		/// <param name="_factory">Decorated factory that provides the <see cref="IWebRequest"/>s in use with no request cache.</param>
		/// </summary>
		public ResetRequestFactory(IWebRequestFactory _factory) {
			m_decoratedFactory = _factory;
		}

		/// <summary>
		/// Gets the request.
		/// </summary>
		/// <returns>The request.</returns>
		public IWebRequest GetRequest() {
			IWebRequest webRequest = m_decoratedFactory.GetRequest();
			// This policy is set on every call. When wrapping CachedURLRequestFactory, it
			// overwrites the same shared request object each time.
			webRequest.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
			return webRequest;
		}
	}

	/// <summary>
	/// A factory that spawns a new <see cref="IWebRequest"/> for each call to <see cref="GetRequest"/>.
	/// </summary>
	public class SpawnedURLRequestFactory : IWebRequestFactory {

		private string m_url;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Network.SpawnedURLRequestFactory"/> class.
		/// </summary>
		/// <param name="_url">URL.</param>
		public SpawnedURLRequestFactory(string _url) {
			m_url = _url;
		}

		/// <summary>
		/// Gets the request.
		/// </summary>
		/// <returns>The request.</returns>
		public IWebRequest GetRequest() {
			// Each call gets a fresh request, so per-request settings made by decorators never
			// leak between callers.
			return WebRequestFactoryMethod.Get().Create(m_url);
		}
	}

	/// <summary>
	/// Decorates the given <see cref="IWebRequestFactory"/>. Returns a new instance of <see cref="IWebRequest"/> 
	/// which has its Timeout property set to a given timeout.
	/// </summary>
	public class TimeoutURLRequestFactory : IWebRequestFactory {

		/// <summary>
		/// The decorated factory that supplies the requests.
		/// </summary>
		private IWebRequestFactory m_factory;

		private TimeSpan m_timeout;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Network.TimeoutURLRequestFactory"/> class.
		/// </summary>
		/// <param name="_factory">The decorated factory.</param>
		/// <param name="_timeout">Timeout.</param>
		public TimeoutURLRequestFactory(IWebRequestFactory _factory, TimeSpan _timeout) {
			// Null is rejected here so the failure shows at construction rather than on the first
			// GetRequest.
			if(_factory == null) {
				throw new ArgumentNullException("The given network detector cannot be null.");
			}
			m_factory = _factory;
			m_timeout = _timeout;
		}

		/// <summary>
		/// Gets the request.
		/// </summary>
		/// <returns>The request.</returns>
		public IWebRequest GetRequest() {
			IWebRequest request = m_factory.GetRequest();
			// The TimeSpan is converted to whole milliseconds and truncated. For example, 1.5 s
			// becomes 1500.
			request.Timeout = (int)m_timeout.TotalMilliseconds;
			return request;
		}
	}
}
