/*
 * One class serves as the game service, leaderboards and achievements factory. Each Create method
 * builds a new Google Play backed object, and the leaderboards and achievements managers each get
 * their own new handler instance.
 */
using ValleRia.Games.Gamification;
using ValleRia.Games.Gamification.Services;

namespace ValleRia.Unity.Games.Gamification
{
	/// <summary>
	/// Default platform gamification factory.
	/// </summary>
	public class DefaultPlatformFactory : IGameServiceManagerFactory, ILeaderboardsManagerFactory, IAchievementsManagerFactory
	{

		/// <summary>
		/// Gets the default service ID.
		/// </summary>
		/// <returns>The default service identifier.</returns>
		public static string GetDefaultServiceID()
		{
			// The same fixed identifier is returned every time, whatever the instance state.
			return "GooglePlayServices";

		}

		public IGameService CreateServiceClient ()		
		{
			return new GooglePlayClient ();
		}

		public AbstractLeaderboardsManager CreateLeaderboardsMgr()
		{
			return new GooglePlayLeaderboards(new ValleRia.Unity.Games.Leaderboards.GooglePlayHandler());
		}

		public AbstractAchievementsManager CreateAchievementsMgr()
		{
			return new GooglePlayAchievements(new ValleRia.Unity.Games.Achievements.GooglePlayHandler());
		}
	}		
}
