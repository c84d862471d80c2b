/*
 * Creates the perk components backed by game metrics and resources. The inventory uses whatever
 * slot provider the caller passes in, and the info provider loads the given storage as soon as it
 * is created.
 */
namespace ZENLALIA.Perks
{
  public class LumBasedPerkComponentCreator : IPerkComponentCreator
  {
    public LumBasedPerkComponentCreator()
    {
    }
    public IPerkInventorySlotProvider CreateSlotProvider()
    {
      return new LumBasedPerkInventorySlotProvider();
    }
    public IPerkInventory CreateInventory(IPerkInventorySlotProvider _slotProvider)
    {
      return new LumBasedPerkInventory(_slotProvider);
    }
    public IPerkInfoProvider CreateInfoProvider(IPerkInfoStorage _storage)
    {
      return new LumAwarePerkInfoStorage(_storage);
    }
    public IPerkStateProvider CreateStateProvider()
    {
      return new LumBasedPerkStateProvider();
    }
  }
}
