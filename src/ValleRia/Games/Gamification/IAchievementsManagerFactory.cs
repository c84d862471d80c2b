namespace ValleRia.Games.Gamification {


/// <summary>
/// Interface of a factory that provides generic API for the instantiation of achievement
/// managers specific to the current platform.
/// </summary>
public interface IAchievementsManagerFactory {
	/// <summary>
	/// Creates the achievements manager for the current platform.
	/// </summary>
	AbstractAchievementsManager CreateAchievementsMgr ();
}

}	
