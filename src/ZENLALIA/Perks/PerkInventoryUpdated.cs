/*
 * Event carrying a perk inventory and a success flag, identified by the EVENT_ID constant passed
 * to Event.
 */
using ValleRia.Events;

namespace ZENLALIA.Perks
{
	public class PerkInventoryUpdated : Event
	{
		public const string EVENT_ID = "PerkInventoryUpdated";

		public readonly IPerkInventory Inventory;
		public readonly bool Success;

		public PerkInventoryUpdated(IPerkInventory _inventory, bool _success)
			: base(EVENT_ID)
		{
			Inventory = _inventory;
			Success = _success;
		}
	}
}
