/*
 * Answers whether a perk can be unlocked or upgraded by combining several sources. These are owned
 * ranks from the perk state provider, rank counts and level thresholds from the perk info
 * provider, the player's level and the "perk_points" resource count. The next rank is 1 when
 * nothing is owned, owned rank plus one otherwise, and there is none once the owned rank reaches
 * TotalRanks. GetPerkUnlockAvailability checks, in order, a prerequisite perk listed in the next
 * rank's virtual requirements, then player level, then point cost, and returns the first failure.
 * The providers are fetched once at construction.
 */
using System.Linq;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Resources;
using ValleRia;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Utils;
using Application = ValleRia.Application;

namespace ZENLALIA.Perks
{
	public class PerkStateHelper
	{
		private IPerkStateProvider m_stateProvider;
		private IPerkInfoProvider m_infoProvider;
		private IProgressStatsProvider m_progressProvider;
		private IPerkInventory m_perkInventory;

		public PerkStateHelper()
		{
			m_stateProvider = Application.ServicesByType.GetService<IPerkStateProvider>();
			m_infoProvider = Application.ServicesByType.GetService<IPerkInfoProvider>();
			m_perkInventory = Application.ServicesByType.GetService<IPerkInventory>();
			m_progressProvider = Application.ServicesByType.GetService<IProgressStatsProvider>();
		}

		#region Publics

		/// <summary>
		/// Also requires a cost above zero; a next rank with no resource or no virtual cost costs
		/// 0, so it is never offered for manual unlock.
		/// </summary>
		public bool IsPerkAvailableToUnlockManually(string _perkID)
		{
			return this.PerkMeetsAllUnlockRequirements(_perkID) && this.GetPerkPointCost(_perkID) > 0;
		}

		public bool PerkMeetsAllUnlockRequirements(string _perkID)
		{
			return this.GetPerkUnlockAvailability(_perkID) == RequirementFailure.None;
		}

		/**
		 * NOTE this does not check perk point requirements!
		 */
		public bool PerkMeetsBasicUnlockRequirements(string _perkID)
		{
			var unavailableReason = this.GetPerkUnlockAvailability(_perkID);
			// Works because the point check runs last: a PerkPoints result means every earlier
			// check passed.
			return unavailableReason == RequirementFailure.None || unavailableReason == RequirementFailure.PerkPoints;
		}

		/// <summary>
		/// Returns on the first failing check, so a perk missing both its prerequisite and the
		/// player level reports PerkRequired.
		/// </summary>
		public RequirementFailure GetPerkUnlockAvailability(string _perkID)
		{
			int unlockLevel = this.GetUnlockLevel(_perkID);
			int playerLevel = m_progressProvider.Level;
			var nextRankInfo = GetNextRankInfoLevelRequirement(_perkID);
			if (nextRankInfo != null)
			{
				// The prerequisite must first have its rank-1 feature unlocked, and only then is
				// its owned rank compared.
				bool unlocked = IsPerkRanked(nextRankInfo.First);
				if (!unlocked)
				{
					return RequirementFailure.PerkRequired;
				}
				int ownedLevel = m_stateProvider.GetOwnedPerkRank(nextRankInfo.First);
				// E.g. a requirement of rank 2 of another perk while owning rank 1 of it gives
				// PerkRequired.
				if (ownedLevel < nextRankInfo.Second)
				{
					return RequirementFailure.PerkRequired;
				}
			}
			if (playerLevel < unlockLevel)
			{
				return RequirementFailure.Level;
			}
			int availablePointSum = Luminus.Instance.UserStateMgr.GetResourceCount("perk_points");
			int requiredPointSum = this.GetPerkPointCost(_perkID);
			// E.g. 3 points available against a cost of 5 gives PerkPoints; a cost of 0 always
			// passes.
			if (availablePointSum < requiredPointSum)
			{
				return RequirementFailure.PerkPoints;
			}
			return RequirementFailure.None;
		}

		/// <summary>
		/// True when the owned rank is at or above TotalRanks, including a perk with 0 ranks.
		/// </summary>
		public bool IsPerkOnMaxRank(string _perkID)
		{
			int currentRank = m_stateProvider.GetOwnedPerkRank(_perkID);
			int maxRank = m_infoProvider.GetItem(_perkID).TotalRanks;
			return currentRank >= maxRank;
		}

		/// <summary>
		/// Depends only on the rank-1 resource existing and its feature being unlocked, not on the
		/// owned rank in the state provider.
		/// </summary>
		public bool IsPerkRanked(string _perkID)
		{
			var level1rsc = Luminus.Instance.GetResource(PerkUtils.GetPerkNameByRank(_perkID, 1));
			if (level1rsc == null)
			{
				return false;
			}

			if (!ZENLALIALumHelper.Instance.IsFeatureUnlocked(level1rsc.Name))
			{
				return false;
			}

			return true;
		}

		public bool IsEquipped(string _perkID)
		{
			return Application.ServicesByType.GetService<IPerkInventory>().HasPerk(_perkID);
		}

		public bool IsUpgraded(string _perkID)
		{
			return m_stateProvider.GetOwnedPerkRank(_perkID) >= 1;
		}

		public int GetUnlockLevel(string _perkID)
		{
			var info = m_infoProvider.GetItem(_perkID);
			int perkRank = this.GetNextRank(_perkID);
			// At max rank GetNextRank gives -1, so the rank-1 threshold is reported instead.
			perkRank = (perkRank == -1) ? 1 : perkRank; // Use rank 1 as base if no higher rank exists
			var level = info.GetUnlockAvailabilityLevel(perkRank);
			return level;
		}

		// Different from the above by virtue of the perk providing the rank to check
		public int GetNextRankLevelRequirement(string _perkID)
		{
			// Unlike GetUnlockLevel, -1 from GetNextRank at max rank is passed straight to
			// GetUnlockAvailabilityLevel.
			int rank = this.GetNextRank(_perkID);
			var info = m_infoProvider.GetItem(_perkID);
			var level = info.GetUnlockAvailabilityLevel(rank);
			return level;
		}

		#endregion

		/// <summary>
		/// E.g. owning 0 of 3 ranks prices the rank-1 resource, owning 2 prices rank 3, and owning
		/// 3 returns 0.
		/// </summary>
		public int GetPerkPointCost(string _perkID)
		{
			int currentRank = m_stateProvider.GetOwnedPerkRank(_perkID);
			int maxRank = m_infoProvider.GetItem(_perkID).TotalRanks;

			if (currentRank < maxRank)
			{
				// Any owned rank below 1, including a negative one, maps to rank 1.
				int nextRank = currentRank >= 1 ? currentRank + 1 : 1;
				GameResource rankResource = Luminus.Instance.GetResource(PerkUtils.GetPerkNameByRank(_perkID, nextRank));
				if (rankResource == null) { return 0; }
				var friendly = new FriendlyGameResource(rankResource);
				if (friendly.VirtualCost != null)
				{
					return friendly.VirtualCost.GetResourceCount("perk_points");
				}
				return 0;
			}

			return 0;
		}

		/// <summary>
		/// Returns -1 as the "no next rank" marker once the owned rank reaches TotalRanks.
		/// </summary>
		public int GetNextRank(string _perkID)
		{
			int currentRank = m_stateProvider.GetOwnedPerkRank(_perkID);
			int maxRank = m_infoProvider.GetItem(_perkID).TotalRanks;

			if (currentRank >= maxRank)
			{
				return -1;
			}

			int nextRank = currentRank >= 1 ? currentRank + 1 : 1;
			return nextRank;
		}

		/// <summary>
		/// Returns null both at max rank and when no resource exists for the next rank's name.
		/// </summary>
		public string GetNextPerkUpgradeID(string _perkID)
		{
			int currentRank = m_stateProvider.GetOwnedPerkRank(_perkID);
			int maxRank = m_infoProvider.GetItem(_perkID).TotalRanks;

			if (currentRank >= maxRank)
			{
				return null;
			}

			int nextRank = currentRank >= 1 ? currentRank + 1 : 1;
			var resource = Luminus.Instance.GetResource(PerkUtils.GetPerkNameByRank(_perkID, nextRank));
			if (resource == null) { return null; }

			return resource.Name;
		}

		public FriendlyGameResource GetNextPerkFriendlyResource(string _perkID)
		{
			int currentRank = m_stateProvider.GetOwnedPerkRank(_perkID);
			int maxRank = m_infoProvider.GetItem(_perkID).TotalRanks;

			if (currentRank >= maxRank)
			{
				return null;
			}

			int nextRank = currentRank >= 1 ? currentRank + 1 : 1;
			var resource = Luminus.Instance.GetResource(PerkUtils.GetPerkNameByRank(_perkID, nextRank));
			if (resource == null) { return null; }

			return new FriendlyGameResource(resource);
		}

		#region Resourcey stuffs

		// Returns null if the next rank isn't blocked by another perk, otherwise returns the name of the perk and the rank that's required
		public IPair<string, int> GetNextRankInfoLevelRequirement(string _perkID)
		{
			IPair<string, int> ret = null;
			var friendly = GetNextPerkFriendlyResource(_perkID);
			if (friendly != null)
			{
				ResourceCollection vreqs = friendly.VirtualRequirements;
				// Only the first requirement whose resource has the "perk" trait is used. Each
				// requirement name must resolve to a resource, since HasTrait is called on the
				// result with no null check.
				foreach (ResourceSnip snip in vreqs.AllResources())
				{
					GameResource rsc = Luminus.Instance.GetResource(snip.Name);
					if (rsc.HasTrait("perk")) //ugh, hardcoding, but oh well
					{
						ret = PerkUtils.ParseNameAndRank(snip.Name);
						break;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Same computation as GetUnlockLevel: at max rank it falls back to the rank-1 level
		/// threshold.
		/// </summary>
		public int GetNextRankUnlockLevel(string _perkID)
		{
			var info = m_infoProvider.GetItem(_perkID);
			int perkRank = this.GetNextRank(_perkID);
			perkRank = (perkRank == -1) ? 1 : perkRank; // Use rank 1 as base if no higher rank exists
			var level = info.GetUnlockAvailabilityLevel(perkRank);
			return level;
		}

		#endregion
	}
}
