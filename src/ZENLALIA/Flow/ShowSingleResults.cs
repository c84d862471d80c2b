/*
 * Passes the game result, progress stats provider, session state and session info to the current
 * scene's ShowResults and finishes immediately.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action shows single results on the current results scene
  /// </summary>
  public class ShowSingleResults : AbstractAction
  {
    private GameResultInfo m_results;
    private IProgressStatsProvider m_progressStatsProvider;
    private SessionState m_sessionState;
    private IPlaySessionInfoProvider m_sessionInfo;

    public ShowSingleResults(GameResultInfo _results, IProgressStatsProvider _statsProvider, SessionState _sessionState, IPlaySessionInfoProvider _sessionInfo)
    {
      m_results = _results;
      m_progressStatsProvider = _statsProvider;
      m_sessionState = _sessionState;
      m_sessionInfo = _sessionInfo;
    }

    protected override void ExecuteNow()
    {
      // Requires the current scene to be a FreePlayResult; otherwise the cast gives null and
      // ShowResults throws.
      FreePlayResult scene = Scenes.Scenes.Instance.CurrentScene as FreePlayResult;
      scene.ShowResults(m_results, m_progressStatsProvider, m_sessionState, m_sessionInfo);

      Finish();
    }
  }
}
