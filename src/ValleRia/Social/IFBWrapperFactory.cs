/*
 * Produces an IFBWrapper through one creation method.
 */
namespace ValleRia.Social
{
	public interface IFBWrapperFactory
	{
		IFBWrapper CreateWrapper();
	}
}
