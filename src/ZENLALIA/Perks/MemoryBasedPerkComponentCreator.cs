/*
 * Supplies in-memory perk components with fixed contents: a constant slot provider, an inventory
 * seeded with four perks, an info provider wrapping the given storage, and a state provider
 * holding a rank for each of the same four perk IDs. The inventory and the state provider are
 * filled separately, so their ID lists must be kept in step by hand.
 */
using ValleRia.Application;
using Brimenex.Resources;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// A test implementation for prototyping PerksManager, and quick modifications.
    /// </summary>
    public class MemoryBasedPerkComponentCreator : IPerkComponentCreator
    {
        public MemoryBasedPerkComponentCreator()
        {
        }

        #region IPerkComponentCreator implementation

        public IPerkInventorySlotProvider CreateSlotProvider() {
            return new ConstPerkInventorySlotProvider(10, 8);
        }

        public IPerkInventory CreateInventory(IPerkInventorySlotProvider _slotProvider) {
            var inventory = new MemoryBasedPerkInventory(_slotProvider);
            // AddPerk returns false once no slot is free, so how many of these seeded perks land
            // depends on the slot provider passed in.
            inventory.AddPerk("MistakeScoreBonusFlawless");
            inventory.AddPerk("MistakeRegularSave");
            inventory.AddPerk("TokenMultiplier");
            inventory.AddPerk("TimeExtraSecondsEnd");
            return inventory;
        }

        public IPerkInfoProvider CreateInfoProvider(IPerkInfoStorage _storage) {
            return new LumAwarePerkInfoStorage(_storage);
        }

        public IPerkStateProvider CreateStateProvider() {
            var stateProvider = new MemoryBasedPerkStateProvider();
            stateProvider.AddPerk("MistakeScoreBonusFlawless", 2);
            stateProvider.AddPerk("MistakeRegularSave", 4);
            stateProvider.AddPerk("TokenMultiplier", 3);
            stateProvider.AddPerk("TimeExtraSecondsEnd", 4);
            return stateProvider;
        }

        #endregion
    }
}
