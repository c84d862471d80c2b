/*
 * Collects effects and unlock levels per rank for one perk, then copies them into a Perk.
 * AddEffect raises the perk's total rank count to the highest rank seen, so effects for ranks 1 to
 * 3 give three ranks. UpdateAvailabilityLevel records, for the rank named by a resource, the level
 * found among that resource's requirements. Create checks that the rank keys add up to 1 + ... +
 * TotalRanks and logs rather than throws when they don't, then hands the collected data to the
 * perk.
 */
using System;
using System.Collections.Generic;
using ValleRia.Logging;
using Brimenex.Resources;
using System.Linq;
using Brimenex.Content.Core;

namespace ZENLALIA.Perks
{
    public class PerkBuilder
    {
        private Perk m_perk;
        private IDictionary<int, PerkEffectCollection> m_effectsPerRank;
        private IDictionary<int, int> m_availabilityLevelPerRank;

        public PerkBuilder(string _perkID)
        {
            m_perk = new Perk(_perkID);
            m_effectsPerRank = new Dictionary<int, PerkEffectCollection>();
            m_availabilityLevelPerRank = new Dictionary<int, int>();
        }
            
        public void AddEffect(int _rank, AbstractPerkEffect _effect)
        {
            // Must run before the effect is stored, so that Perk.AddRankEffects in Create accepts
            // this rank.
            CheckAddRank(_rank);

            PerkEffectCollection effects;
            if (!m_effectsPerRank.TryGetValue(_rank, out effects))
            {
                effects = new PerkEffectCollection();
                m_effectsPerRank.Add(_rank, effects);
            }

            effects.Add(_effect);
        }

        public void UpdateAvailabilityLevel(GameResource _resource)
        {
            var basicInfo = new FriendlyGameResource(_resource);
            var requirements = basicInfo.VirtualRequirements;
            var rank = PerkUtils.ParseNameAndRank(_resource.Name).Second;
            foreach (var innerResource in requirements.AllResources())
            {
                // Only requirements that yield a positive level are recorded; a second one for the
                // same rank makes Dictionary.Add throw.
                var level = LevelInfoUtils.GetLevelFromResourceName(innerResource.Name);
                if (level > 0)
                {
                    m_availabilityLevelPerRank.Add(rank, level);
                }
            }
        }

        public Perk Create()
        {
            try
            {
                Validate();
            }
            catch (ArgumentException e)
            {
                Logger.Critical("Caught exception while building perk: " + e);
            }

            foreach (var effect in m_effectsPerRank)
            {
                m_perk.AddRankEffects(effect.Key, effect.Value);
            }

            // These ranks never pass through CheckAddRank, so the perk logs and drops a level for
            // any rank above TotalRanks.
            foreach (var unlock in m_availabilityLevelPerRank)
            {
                m_perk.SetUnlockAvailabilityLevel(unlock.Key, unlock.Value);
            }

            return m_perk;
        }

        private void Validate()
        {
            var actualRankProgress = m_effectsPerRank.Keys.Sum();

            // For example, TotalRanks 3 gives 0.5*3*4 = 6. Keys {1, 2, 3} match that, while {1, 3}
            // sum to 4 and fail.
            var expectedRankProgress = (int)(0.5 * m_perk.TotalRanks * (2 + (m_perk.TotalRanks - 1))); // arithmetic series sum of ranks 1..TotalRanks

            if (actualRankProgress != expectedRankProgress)
            {
                throw new ArgumentException("Cannot create perk '" + m_perk.ID + "' because there are some ranks missing. Existing ranks: "
                                                + String.Join(", ", m_effectsPerRank.Keys.ToList().ConvertAll(item => item.ToString()).ToArray()));
            }
        }

        private void CheckAddRank(int _rank)
        {
            if (m_perk.TotalRanks < _rank)
            {
                m_perk.SetTotalRanks(_rank);
            }
        }
    }
}
