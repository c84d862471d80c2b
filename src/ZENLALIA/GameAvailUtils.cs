/*
 * Static checks for whether a minigame is premium-only and whether the user has enough energy to
 * play it, used by the availability helpers.
 */
using System;

using Brimenex.Core;
using Brimenex.Resources;

using ValleRia.Core;
using ValleRia.Application;
using System.Collections.Generic;

namespace ZENLALIA
{
	public static class GameAvailUtils
	{
        /// <summary>
        /// Decides from resource traits and install versions. No resource or no "premium-game"
        /// trait means not premium-only. One of the three named games is free on an install whose
        /// first version is in the eligible range. A premium game without the "premium-legacy-free"
        /// trait is premium-only. A legacy-free game is premium-only only for users first installed
        /// at 2.6.0 or later, so a first version of 2.5.3 leaves it free.
        /// </summary>
        public static bool IsPremiumOnly(string _minigame)
        {
            Luminus luminusCore = Luminus.Instance;
            GameResource gameRes = luminusCore.GetResource(_minigame);
            if (gameRes == null)
            {
                return false;
            }

            bool isPremium = gameRes.HasTrait("premium-game");
            if (!isPremium)
            {
                return false;
            }

            bool wasFreeInFirstBatch = MinigameUsedToBeFreeInFirstBatch(_minigame);

            if (wasFreeInFirstBatch && IsVersionEligibleForFreeAccess())
            {
                return false;
            }

            bool isLegacyGame = gameRes.HasTrait("premium-legacy-free");
            if (!isLegacyGame)
            {
                return true;
            }

            // there's this person in the universe... 
            // currently playing non-general-access version.
            string firstVersion = ZENLALIALumHelper.Instance.GetUsersFirstVersion();
            // The Version constructor throws on a string it can't parse.
            Version installVersion = new Version(firstVersion);
            Version minVersion = new Version("2.6.0");
            return (installVersion >= minVersion);
        }

		public static int GetTotalPremiumOnly(IList<string> _minigames)
		{
			int premiumOnlyGames = 0;

            foreach(string minigame in _minigames)
            {
                if (IsPremiumOnly(minigame))
                {
                    premiumOnlyGames++;
                }
            }

            return premiumOnlyGames;
		}

		private static bool MinigameUsedToBeFreeInFirstBatch(string _minigame)
		{
			return (_minigame == "ScrambledWords"
				 || _minigame == "SizeMatters"
				 || _minigame == "WheelOfColors");
		}

		private static bool IsVersionEligibleForFreeAccess()
		{
			//	Backdoor: Those are the installs eligible for premium content for free, 
			//  because they were installed before we made premium content mandatory to earn a heart.
			Version theVersion = new Version(SW.AppHelper.FirstVersion);
			// Both bounds are inclusive: 2.0.0 and 2.0.6 qualify, 2.0.7 doesn't.
			return (theVersion >= new Version("2.0.0") && theVersion <= new Version("2.0.6"));
		}

		public static bool HasEnoughEnergy(string _minigame)
		{
			// The cost is looked up for the Energized reason only, so it is the same for every
			// minigame.
			int gameCost = ZENLALIAConsts.GetMinigameEnergyCost(MinigameAvailabilityReason.Energized);
			
			IEnergyMgr provider = ValleRia.Application.ServicesByType.GetService<IEnergyMgr>();
			return provider.Energy >= gameCost;
		}

	}
}
