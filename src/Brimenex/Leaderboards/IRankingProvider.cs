namespace Brimenex.Leaderboards
{
	/// <summary>
	/// Gives rankings both for the best scores and for custom scores.
	/// </summary>
	public interface IRankingProvider : IBestRankingProvider, ICustomRankingProvider
	{
	}
}
