/*
 * Produces the ad reward config provider that reads its ad count from runtime environment vars.
 */
using System;
using UnityEngine;
using ZENLALIA;
using ValleRia.Core;
using Brimenex.Core;

namespace ZENLALIA
{
    public static class StandardAdRewardConfigProviderFactory
    {
        public static IAdRewardConfigProvider CreateProvider()
        {
            return new LumBasedAdRewardConfigProvider();
        }
    }

    public class LumBasedAdRewardConfigProvider : IAdRewardConfigProvider
    {

        public LumBasedAdRewardConfigProvider()
        {}

        public int TotalAdsForEnergyUnitReward
        {
            // Looks up the platform-specific var first, then falls back to the generic var and
            // finally to "1". The value is read again on each access, and a non-numeric value
            // makes Convert.ToInt32 throw.
            get { return Convert.ToInt32(Luminus.Instance.RuntimeEnvMgr.GetVar("total_ads_for_energy_unit_reward_" + SW.CurrentPlatformName, Luminus.Instance.RuntimeEnvMgr.GetVar("total_ads_for_energy_unit_reward", "1"))); }
        }
    }
}
