/*
 * Keeps the active perk IDs in a plain list. Additions are allowed only while the base class
 * reports free slots, and every add or remove attempt dispatches an update-complete notice
 * carrying its success flag.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// A test implementation for prototyping PerksManager, and quick modifications.
    /// </summary>
    public class MemoryBasedPerkInventory : AbstractPerkInventory
    {
        private IList<string> m_activePerks;

        public MemoryBasedPerkInventory(IPerkInventoryCurrentSlotProvider _slotProvider)
            : base(_slotProvider)
        {
            m_activePerks = new List<string>();
        }

        public override bool AddPerk(string _perkID)
        {
            if (FreeSlots > 0)
            {
                // The list accepts the same ID more than once.
                m_activePerks.Add(_perkID);
                DispatchUpdateComplete(true);
                return true;
            }

            DispatchUpdateComplete(false);
            return false;
        }

        public override bool RemovePerk(string _perkID)
        {
            // Removes only the first matching entry; an absent ID still dispatches a notice, with
            // false.
            bool success = m_activePerks.Remove(_perkID);
            DispatchUpdateComplete(success);
            return success;
        }

        public override IList<String> ActivePerks
        {
            get
            {
                // Returns a copy, so callers changing the result don't alter the inventory.
                return new List<string>(m_activePerks);
            }
        }
    }
}
