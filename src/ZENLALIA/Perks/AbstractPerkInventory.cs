using System;
using System.Collections.Generic;
using ValleRia.Events;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// Abstract base class for a perk inventory.
    /// See also <see cref="ZENLALIA.Perks.IPerkInventory"/>
    /// </summary>
    public abstract class AbstractPerkInventory : EventDispatcher, IPerkInventory
    {
		/// <summary>
		/// Its AvailableSlots value defines TotalSlots.
		/// </summary>
		IPerkInventoryCurrentSlotProvider m_slotProvider;
        		
		/// <summary>
		/// Creates the perk inventory with the specified slot provider.
		/// </summary>
		/// <param name="_slotProvider">Provider of the available slots.</param>
		public AbstractPerkInventory(IPerkInventoryCurrentSlotProvider _slotProvider){
			m_slotProvider = _slotProvider;
		}
        
        /// <summary>
        /// Tries to add a perk to the perk inventory. The action can fail if no
        /// slots are available or the inventory is locked by some other action and the result
        /// is sent through an event.
        /// </summary>
        /// <returns>If the perk was accepted it returns true, otherwise false</returns>
        /// <param name="_perkID">id of the perk to add</param>
        public abstract bool AddPerk(string _perkID);

        /// <summary>
        /// Removes the perk from inventory.
        /// </summary>
        /// <param name="_perkID">id of the perk to remove</param>
        public abstract bool RemovePerk(string _perkID);

        /// <summary>
        /// The current active perks
        /// </summary>
        public abstract IList<string> ActivePerks { get; }
        
        /// <summary>
        /// How many slots there are in total
        /// </summary>
        /// <value>The total slots.</value>
        public int TotalSlots
        {
            // This is read live from the provider on every access, so it follows provider changes.
            get
            {
				return m_slotProvider.AvailableSlots;
            }
        }

        /// <summary>
        /// How many free slots are free
        /// </summary>
        /// <value>The free slots.</value>
        public int FreeSlots
        {
            // Goes negative if more perks are active than the provider allows. For example, 3
            // slots with 4 perks gives -1.
            get
            {
                return TotalSlots - OccupiedSlots;
            }
        }

        /// <summary>
        /// How many slots are occupied
        /// </summary>
        /// <value>The occupied slots.</value>
        public int OccupiedSlots
        {
            // Counts entries in ActivePerks, so duplicate ids would each take up a slot.
            get
            {
                return ActivePerks.Count;
            }
        }

        /// <summary>
        /// Determines whether this instance has perk the specified _perkID.
        /// </summary>
        /// <param name="_perkID">id of a perk</param>
        public bool HasPerk(string _perkID)
        {
            // The match is exact and case-sensitive on the id.
            return ActivePerks.Contains(_perkID);
        }



        /// <summary>
        /// Dispatches the update complete event.
        /// </summary>
        /// <param name="_success">Information whether removing or adding perk 
        /// completed with success</param>
        protected void DispatchUpdateComplete(bool _success)
        {
            // Subclasses call this after AddPerk or RemovePerk so that listeners hear of both
            // success and failure.
            DispatchEvent(new PerkInventoryUpdated(this, _success));
        }
    }
}
