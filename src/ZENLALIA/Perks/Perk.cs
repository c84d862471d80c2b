using System;
using System.Collections.Generic;
using ValleRia.Logging;
using System.Linq;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// An immutable Perk.
    /// </summary>
    public class Perk : IPerkInfo
    {
        private string m_id;
        private int m_ranks;
        /// <summary>
        /// Rank numbers start at 1 and run up to m_ranks.
        /// </summary>
        private IDictionary<int, IPerkEffectCollection> m_effectsPerRank;
        /// <summary>
        /// Ranks without an entry here unlock at level 1.
        /// </summary>
        private IDictionary<int, int> m_availabilityLevelPerRank;

        /// <summary>
        /// A new perk defaults to a single rank.
        /// </summary>
        public Perk(string _id) : this(_id, 1) {}

        public Perk(string _id, int _ranks)
        {
            m_id = _id;
            // Set before the dictionaries exist. This is fine because SetTotalRanks only stores
            // the value.
            SetTotalRanks(_ranks);
            m_effectsPerRank = new Dictionary<int, IPerkEffectCollection>();
            m_availabilityLevelPerRank = new Dictionary<int, int>();
        }

        /// <summary>
        /// Sets the total number of ranks. This is <b>only available for the builder</b>. Once the perk is created, this is immutable.
        /// </summary>
        /// <param name="_ranks">The new total ranks.</param>
        public void SetTotalRanks(int _ranks)
        {
            m_ranks = _ranks;
        }

        /// <summary>
        /// Adds the given rank effect. This is <b>only available for the builder</b>. Once the perk is created, this is immutable.
        /// </summary>
        /// <param name="_rank">The rank.</param>
        /// <param name="_effects">The effects.</param>
        public void AddRankEffects(int _rank, IPerkEffectCollection _effects)
        {
            if (ValidateRank(_rank))
            {
                // Dictionary.Add throws if the same rank is added twice.
                m_effectsPerRank.Add(_rank, _effects);
            }
        }

        /// <summary>
        /// Sets the unlock level for the perk rank. This is <b>only available for the builder</b>. Once the perk is created, this is immutable.
        /// </summary>
        /// <param name="_rank">The rank.</param>
        /// <param name="_level">The unlock level.</param>
        public void SetUnlockAvailabilityLevel(int _rank, int _level)
        {
            if (ValidateRank(_rank))
            {
                // Dictionary.Add throws if the same rank is set twice.
                m_availabilityLevelPerRank.Add(_rank, _level);
            }
        }

        #region IPerkInfo implementation

        /// <summary>
        /// Gets the unique identifier of the perk.
        /// </summary>
        /// <value>The ID.</value>
        public string ID
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// Gets the number of total ranks this perk contains.
        /// </summary>
        /// <value>The total ranks</value>
        public int TotalRanks
        {
            get
            {
                return m_ranks;
            }
        }

        /// <summary>
        /// Gets the perk effects for the given rank. An empty collection is provided if the rank has no effects.
        /// </summary>
        /// <param name="_rank">The rank.</param>
        public IPerkEffectCollection RankEffects(int _rank)
        {
            IPerkEffectCollection effects;
            if (!m_effectsPerRank.TryGetValue(_rank, out effects))
            {
                // A fresh empty collection on each miss, never null.
                return new PerkEffectCollection();
            }
            return effects;
        }

        /// <summary>
        /// Gets the unlock level for the given <paramref name="_rank"/>.
        /// </summary>
        /// <remarks>If the rank does not exist or it has no unlock level, then the provided <c>int</c> will be 1.</remarks>
        /// <param name="_rank">The rank.</param>
        public int GetUnlockAvailabilityLevel(int _rank)
        {
            int level;
            if (!m_availabilityLevelPerRank.TryGetValue(_rank, out level))
            {
                // Missing ranks are unlocked from level 1.
                return 1;
            }

            return level;
        }

        #endregion

        private bool ValidateRank(int _rank)
        {
            // Checks only the upper bound. A rank of zero or below is accepted.
            if (_rank > m_ranks)
            {
                Logger.Critical("Given rank (" + _rank + ") exceeds the total ranks (" + m_ranks + ") for perk " + m_id + ". Perhaps the effect information of this perk was not loaded properly.");
                return false;
            }
            return true;
        }

        public override string ToString()
        {
            var levelAvailability = string.Join(", ", m_availabilityLevelPerRank.ToList().ConvertAll(item => "Rank"+item.Key+":Level"+item.Value).ToArray());
            return String.Format("[Perk: ID={0}, TotalRanks={1} LevelAvailability={2}]", ID, TotalRanks, levelAvailability);
        }
    }
}
