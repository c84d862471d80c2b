/*
 * Stores an owned rank for each perk ID in a dictionary and answers rank and ownership queries,
 * first asking the registered IPerkInfoProvider whether the perk is known.
 */
using ValleRia.Application;
using System.Collections.Generic;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// A test implementation for prototyping PerksManager, and quick modifications.
    /// </summary>
    public class MemoryBasedPerkStateProvider : IPerkStateStorage, IPerkStateProvider
    {
        private IDictionary<string, int> m_ranksPerPerk;

        public MemoryBasedPerkStateProvider()
        {
            m_ranksPerPerk = new Dictionary<string, int>();
        }

        public void AddPerk(string _perkID, int _rank) {
            // Overwrites any rank already stored for the ID.
            m_ranksPerPerk[_perkID] = _rank;
        }

        public int GetOwnedPerkRank(string _perkID)
        {
            // A perk unknown to the info provider reports -1 even when a rank is stored for it.
            var perkInfo = ServicesByType.GetService<IPerkInfoProvider>().GetItem(_perkID);
            if (perkInfo == null)
            {
                return -1;
            }

            int rank;
            if (!m_ranksPerPerk.TryGetValue(_perkID, out rank))
            {
                rank = -1;
            }

            return rank;
        }

        public bool HasPerk(string _perkID)
        {
            // A stored rank of 0 and the -1 result both count as not owned.
            return GetOwnedPerkRank(_perkID) >= 1;
        }
    }
}
