/*
 * Supplies the addon source handed to StoredDataReader.
 */
namespace ZENLALIA.Migration
{
	public class AddonDataProviderFactory
	{
		public AddonDataProviderFactory()
		{
		}

		public IAddonDataProvider DataProvider
		{
			get
			{
				// Each read of the property creates a fresh empty provider.
				return new EmptyAddonDataProvider();
			}
		}
	}
}
