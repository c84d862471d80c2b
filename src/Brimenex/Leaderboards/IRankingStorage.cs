namespace Brimenex.Leaderboards
{
	/// <summary>
	/// Keeps rankings both for the best scores and for custom scores.
	/// </summary>
	public interface IRankingStorage : IRankingProvider, IBestRankingStorage, ICustomRankingStorage
	{
	}
}
