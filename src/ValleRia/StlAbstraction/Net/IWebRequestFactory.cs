/*
 * Creates an IWebRequest for a URI string.
 */
namespace ValleRia.StlAbstraction.Net
{
	public interface IWebRequestFactory
	{
		IWebRequest Create(string _uri);
	}
}
