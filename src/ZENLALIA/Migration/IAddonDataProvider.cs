/*
 * Supplies addon data as a serialized string for migration.
 */
namespace ZENLALIA.Migration
{
    public interface IAddonDataProvider
    {
        string GetSerializedAddonData();
    }
}
