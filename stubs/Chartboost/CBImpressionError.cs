// Stand-in for the Chartboost ads SDK: why an ad could not be loaded.
namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		NoAdFound
	}
}
