/*
 * Returns the ISharer for a given service name string.
 */
namespace ValleRia.Sharing
{
	public interface IServiceBasedSharerFactory
	{
		ISharer GetSharer(string _service);
	}
}
