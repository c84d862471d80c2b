/*
 * Produces an IFB through Create.
 */
namespace ValleRia.Unity.Social
{
	public interface IFBFactory
	{
		IFB Create();
	}
}
