using ValleRia.Collections;

namespace ValleRia.Analytics.Filters
{
	/// <summary>
	/// An analytics manager of one service, found by its service id, whose events pass its filter.
	/// </summary>
	public interface IAnalyticsServiceMgr : IAnalyticsMgr, IMgr
	{
	}
}
