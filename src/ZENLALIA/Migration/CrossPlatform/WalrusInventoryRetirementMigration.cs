/*
 * Removes the "WorkoutMultiplier" perk from the perk inventory after login. The checker matches
 * when the "perk_inventory" string metric contains that ID. Run registers a one-shot listener on
 * the inventory and then asks it to remove the perk. The next PerkInventoryUpdated event from the
 * inventory decides whether the migration reports success or failure.
 */
using System;
using ZENLALIA.Perks;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Events;

namespace ZENLALIA.Migration.CrossPlatform
{
    public class WalrusInventoryRetirementMigration : AbstractMigration
    {
        // Constants

        private const string WALRUS_ID = "WorkoutMultiplier";

        // Life cycle

        public WalrusInventoryRetirementMigration()
        {
            // The migration starts unfinished and unsuccessful with zero progress, and stays so
            // until the inventory listener reports.
            Finished = false;
            Success = false;
            Progress = 0.0;
        }

        public override void Run()
        {
            RemoveFromInventory();
        }

        // Properties

        public override string Name
        {
            get { return "crossplatform_walrusRetirement"; }
        }

        public override MigrationLoginPolicy LoginPolicy
        {
            get { return MigrationLoginPolicy.PostLogin; }
        }

        public IMigrationActiveChecker GetChecker()
        {
            return new StringMetricBasedMigrationChecker("perk_inventory", "WorkoutMultiplier",
                StringMetricBasedMigrationChecker.MatchCriteria.Contains);
        }

        // Private

        private void RemoveFromInventory()
        {
            // The listener is attached before RemovePerk so that an update raised during the call
            // is not missed. It fires on the first PerkInventoryUpdated from this inventory,
            // whichever change raised it.
            IPerkInventory perkInventory = ValleRia.Application.ServicesByType.GetService<IPerkInventory>();

            // Listen for success/failure
            EventReceiver<PerkInventoryUpdated>.ListenOnce(
                perkInventory,
                (ev) =>
                {
                    if (ev.Success)
                    {
                        HandleSuccess(true);
                    }
                    else
                    {
                        HandleFailure(MigrationError.Type.ActionFailed, "Inventory metric failed to update", true);
                    }
                });

            // Execute transaction
            perkInventory.RemovePerk(WALRUS_ID);
        }
    }
}
