using ValleRia.Games.Gamification;

namespace ValleRia.Unity.Games.Gamification
{
	/// <summary>
	/// Leaderboards on Google Play Games.
	/// </summary>
	public class GooglePlayLeaderboards : AbstractLeaderboardsManager
	{
		public GooglePlayLeaderboards(ValleRia.Unity.Games.Leaderboards.GooglePlayHandler _handler)
			: base(_handler)
		{
		}
	}
}
