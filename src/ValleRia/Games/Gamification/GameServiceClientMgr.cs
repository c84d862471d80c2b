using ValleRia.Collections;
using ValleRia.Events;

namespace ValleRia.Games.Gamification {
/// <summary>
/// The app's game services (SW.GameServices): the platform clients by manager id, whose events it
/// passes on to its own listeners, and the leaderboards and achievements in use.
/// </summary>
public class GameServiceClientMgr : Supervisor<IGameService>, IEventDispatcher, IEventReceiver {
	private EventDispatcher m_dispatcher = new EventDispatcher();

	public GameServiceClientMgr() : base() {
	}

	public AbstractLeaderboardsManager Leaderboards { get; set; }

	public AbstractAchievementsManager Achievements { get; set; }

	/// <summary>
	/// Returns null for an id that no client was added under.
	/// </summary>
	public IGameService GetManagerByID(string _id) {
		return GetItem(_id);
	}

	protected override void OnManagerAdded(IGameService _manager) {
		_manager.AddListener(this);
	}

	public void notify(Event _event) {
		m_dispatcher.DispatchEvent(_event);
	}

	public void AddListener(IEventReceiver _listener, int _priority) {
		m_dispatcher.AddListener(_listener, _priority);
	}

	public void AddListener(IEventReceiver _listener) {
		m_dispatcher.AddListener(_listener);
	}

	public void RemoveListener(IEventReceiver _listener) {
		m_dispatcher.RemoveListener(_listener);
	}

	public bool HasListener(IEventReceiver _listener) {
		return m_dispatcher.HasListener(_listener);
	}

	public void DispatchEvent(Event _event) {
		m_dispatcher.DispatchEvent(_event);
	}
}

}	// ValleRia.Games.Gamification
