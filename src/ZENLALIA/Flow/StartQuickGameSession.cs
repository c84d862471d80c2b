using System.Collections.Generic;
using UnityEngine;
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
  /// <summary>
  /// This action starts a quick game session given a game ID
  /// </summary>
  public class StartQuickGameSession : AbstractAction
  {
    private string m_minigame;
    private IAction m_goBackAction;

    public StartQuickGameSession(string _minigame, IAction _goBackAction = null)
    {
      m_minigame = _minigame;

      // A null go-back callback becomes a NullAction, so the session never receives null.
      if (_goBackAction == null)
      {
        _goBackAction = new NullAction();
      }

      m_goBackAction = _goBackAction;
    }

    protected override void ExecuteNow()
    {
      PlaySessionUtils.CreateQuickGame(m_minigame, m_goBackAction).Start();
      Finish();
    }
  }

  /// <summary>
  /// This action checks whether the daily boost has already been played today and proceeds to start the session if not.
  /// </summary>
  public class CheckStartDailyBoostSession : AbstractDualResultAction
  {
    /// <summary>
    /// On success this runs a new StartDailyBoostSession; on failure it runs the supplied action.
    /// </summary>
    public CheckStartDailyBoostSession(IAction _failureAction) : base(new StartDailyBoostSession(), _failureAction)
    {
    }

    protected override void ExecuteNow()
    {
      var dailyBoostInfoProv = ValleRia.Application.ServicesByType.GetService<IDailyBoostAvailabilityProvider>();
      if (dailyBoostInfoProv.IsDailyBoostAvailable)
      {
        HandleSuccess();
      }
      else
      {
        HandleFailure();
      }
    }
  }

  /// <summary>
  /// This action checks if sufficient tokens exist to start the selected custom workout and proceeds to start the session if they do.
  /// </summary>
  public class CheckStartCustomWorkoutSession : AbstractAction
  {
    private IAction m_action;

    /// <summary>
    /// The play action is built here with the minigame list captured. Vouchers are checked first,
    /// then energy is consumed, then the workout starts.
    /// </summary>
    public CheckStartCustomWorkoutSession(IList<string> _minigames)
    {
      IAction reallyStartAction = ActionFactory.CreateEnergyConsumingPlaySessionAction(PlaySessionMode.CustomWorkout, new StartCustomWorkoutSession(_minigames), _minigames);
      m_action =
        new DelegateAction(() =>  PlaySessionUtils.CheckConsumeVouchersInWorkout(_minigames, PlaySessionMode.CustomWorkout, reallyStartAction));
    }

    protected override void ExecuteNow()
    {
      // Finishes right after triggering the chain, without waiting for the voucher or energy steps
      // to complete.
      m_action.Execute();
      Finish();
    }
  }  

  /// <summary>
  /// This action starts a daily boost session
  /// </summary>
  public class StartDailyBoostSession : AbstractAction
  {
    public StartDailyBoostSession()
    {
    }

    protected override void ExecuteNow()
    {
      PlaySessionUtils.CreateDailyBoost().Start();
      Finish();
    }
  }

  /// <summary>
  /// This action starts a custom workout session with the supplied minigames
  /// </summary>
  public class StartCustomWorkoutSession : AbstractAction
  {
    IList<string> m_minigames;

    public StartCustomWorkoutSession(IList<string> _minigames)
    {
      m_minigames = _minigames;
    }

    protected override void ExecuteNow()
    {
      PlaySessionUtils.CreateCustomWorkout(m_minigames).Start();
      Finish();
    }
  }
}
