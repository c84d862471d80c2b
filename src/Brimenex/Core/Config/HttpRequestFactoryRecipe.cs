/*
 * Registers one HTTP request factory; the URL-only and URL-plus-timeout constructors build an
 * UnconfiguredHttpRequestFactory and delegate to the third.
 */
using System;

namespace Brimenex.Core.Config
{
	public class HttpRequestFactoryRecipe: AbstractConfigRecipe
	{
		public const string HttpRequestFactoryKey = "http_request_factory";
		
		public HttpRequestFactoryRecipe(string _serverUrl) : this(new Servercomm.UnconfiguredHttpRequestFactory(_serverUrl))
		{
		}
		
		public HttpRequestFactoryRecipe(string _serverUrl, TimeSpan _timeout) : this(new Servercomm.UnconfiguredHttpRequestFactory(_serverUrl,_timeout))
		{
		}
		
		public HttpRequestFactoryRecipe(Servercomm.IHttpRequestFactory _requestFactory)
		{
			// The creator returns the same factory instance on every call.
			m_container[HttpRequestFactoryKey] = new ComposableConfigContainer.Creator(delegate (IComposableConfigContainer container, ConfigParameters parameters) 	{
				return _requestFactory;
			});
		}
	}
}
