using ValleRia.Actions;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action process achievements for a finished minigame
  /// </summary>
  public class ProcessMinigameAchievementsAction : AbstractAction
  {
    private string m_gameID;

    public ProcessMinigameAchievementsAction(string _gameID)
    {
      m_gameID = _gameID;
    }

    /// <summary>
    /// Processes achievements for this game ID, then finishes in the same call.
    /// </summary>
    protected override void ExecuteNow()
    {
      ZENLALIAAchievements.instance.ProcessAchievementsForMinigame(m_gameID);
      Finish();
    }
  }

  /// <summary>
  /// This action process achievements for a finished workout
  /// </summary>
  public class ProcessWorkoutAchievementsAction : AbstractAction
  {
    public ProcessWorkoutAchievementsAction()
    {
    }

    /// <summary>
    /// Workout achievements are processed on challenge completion, with no game ID.
    /// </summary>
    protected override void ExecuteNow()
    {
      ZENLALIAAchievements.instance.ProcessAchievementsOnChallengeCompleted();
      Finish();
    }
  }
}
