/// <summary>
/// Base of every minigame's per-level parameters. The game fills its own fields; the base game
/// attaches the current stats before the level is dispatched (MiniGame.GetCurrentLevelParams).
/// </summary>
public class LevelParams
{
	private IImmutableGameStats m_stats;

	public void SetStats(IImmutableGameStats _stats)
	{
		m_stats = _stats;
	}

	/// <summary>
	/// True when the level was built during an insane round.
	/// </summary>
	public bool InsaneRound
	{
		get { return m_stats != null && m_stats.InsaneRound; }
	}
}
