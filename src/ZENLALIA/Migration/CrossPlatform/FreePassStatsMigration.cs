/*
 * Two cross-platform collect migrations, each building its own activation checker. One collects
 * StatsGift for users who own FreePass but lack Stats. The other collects InitialInventoryReward
 * for users who lack perk_inventory_slots.
 */
using Brimenex.Core;

namespace ZENLALIA.Migration.CrossPlatform
{
    public class FreePassStatsMigration : CollectMigration
    {
        public FreePassStatsMigration() : base("crossplatform_giveStatsToFreePassOwners", "StatsGift")
        {
        }

        public IMigrationActiveChecker GetChecker()
        {
            return new ANDMigrationChecker(new OwnedResourceMigrationChecker("FreePass"), new MissingResourceMigrationChecker("Stats"));
        }


    }
    public class InventorySlotMigration : CollectMigration
    {
        public InventorySlotMigration() : base("crossplatform_initialInventoryReward", "InitialInventoryReward")
        {

        }

        public IMigrationActiveChecker GetChecker()
        {
            return new MissingResourceMigrationChecker("perk_inventory_slots");
        }


    }
}
