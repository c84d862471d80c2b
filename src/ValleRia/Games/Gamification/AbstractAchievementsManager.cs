/*
 * Passes every achievement call straight to the handler given at construction. Each method is
 * virtual, so a platform subclass can add work around the delegation.
 */
namespace ValleRia.Games.Gamification {
/// <summary>
/// Achievements of one platform, done through the platform's handler.
/// </summary>
public abstract class AbstractAchievementsManager : IAchievementsHandler {
	/// <summary>
	/// Set only by the constructor and never replaced.
	/// </summary>
	private IAchievementsHandler m_handler;

	protected AbstractAchievementsManager(IAchievementsHandler _handler) {
		m_handler = _handler;
	}

	public virtual void SetProgress(string _id, uint _current, uint _total) {
		m_handler.SetProgress(_id, _current, _total);
	}

	public virtual void Unlock(string _id) {
		m_handler.Unlock(_id);
	}

	public virtual void PresentAchievementsOnScreen() {
		m_handler.PresentAchievementsOnScreen();
	}
}

}	// ValleRia.Games.Gamification
