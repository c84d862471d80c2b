/*
 * Supplies the ISharer instance through a single property.
 */
namespace ValleRia.Sharing
{
	public interface ISharerFactory
	{
		ISharer Sharer {get;}
	}
}
