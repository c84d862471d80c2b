/*
 * Contract creating an IWebRequest for the given URI string.
 */
using ValleRia.StlAbstraction.Net;

namespace Brimenex.Servercomm
{
	public interface IHttpRequestFactory
	{  
		IWebRequest NewRequest(string _uri);
	}
}
