/*
 * Produces an IThreadUtils through Create.
 */
namespace ValleRia.StlAbstraction
{
	public interface IThreadUtilsFactory
	{
		IThreadUtils Create();
	}
}
