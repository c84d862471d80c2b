/*
 * Addon source that reports no installed addons.
 */
namespace ZENLALIA.Migration
{
	public class EmptyAddonDataProvider : IAddonDataProvider
	{
		public EmptyAddonDataProvider()
		{
		}

		public string GetSerializedAddonData()
		{
			// Through UnserializeInstalledAddons, an empty string yields a list holding one empty
			// name.
			return string.Empty;
		}
	}
}
