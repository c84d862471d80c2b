/*
 * Supplies how many ads must be watched to earn one unit of energy.
 */
namespace ZENLALIA 
{
	public interface IAdRewardConfigProvider
	{
		int TotalAdsForEnergyUnitReward { get; }
	}


}
