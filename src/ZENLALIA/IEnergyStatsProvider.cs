/*
 * Energy statistics: how often energy reached zero and whether that followed a refill purchase.
 */
namespace ZENLALIA 
{
	public interface IEnergyStatsProvider
	{
		int TimesEnergyReachedZero { get; }
		bool HasJustReachedZeroAfterJustPurchasingEnergyRefill { get; }
	}
}
