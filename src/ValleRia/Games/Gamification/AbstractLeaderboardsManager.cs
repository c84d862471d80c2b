/*
 * Forwards every leaderboard call to the handler given at construction: score submissions, time
 * submissions and the two screens. All methods are virtual, so a platform subclass can change one
 * and delegate the rest.
 */
using System;

namespace ValleRia.Games.Gamification {
/// <summary>
/// Leaderboards of one platform, done through the platform's handler.
/// </summary>
public abstract class AbstractLeaderboardsManager : ILeaderboardsHandler {
	private ILeaderboardsHandler m_handler;

	protected AbstractLeaderboardsManager(ILeaderboardsHandler _handler) {
		m_handler = _handler;
	}

	public virtual void SubmitTo(string _id, long _score) {
		m_handler.SubmitTo(_id, _score);
	}

	public virtual void SubmitTo(string _id, TimeSpan _time) {
		m_handler.SubmitTo(_id, _time);
	}

	public virtual void PresentOnScreen(string _id) {
		m_handler.PresentOnScreen(_id);
	}

	public virtual void PresentRootOnScreen() {
		m_handler.PresentRootOnScreen();
	}
}

}	// ValleRia.Games.Gamification
