/*
 * Builds a System.Net.WebException from a given WebResponse.
 */
using System.Net;

namespace ValleRia.StlAbstraction.Net
{
	public interface IWebExceptionFactory
	{
		WebException Create(WebResponse _res);
	}
}
