/*
 * Animates a results heart panel over the panel's own duration and reports the reveal to
 * analytics. After a timeout of that length it enables the panel's button and starts its glow,
 * then finishes. At any speed other than normal the duration is zero.
 */
using System;
using ValleRia.Core;
using ValleRia.Actions;
using ValleRia.Logging;
using ValleRia.Sharing;
using ValleRia.Tick;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action shows a heart for each minigame played dynamically.
  /// </summary>
  public class ShowResultsHeartAction : AbstractAction
  {
    private ResultsHeartPanel m_heartPanel;
    private string m_minigame;

    public ShowResultsHeartAction(ResultsHeartPanel _heartPanel, string _minigame)
    {
      m_heartPanel = _heartPanel;
      m_minigame = _minigame;
    }

    protected override void ExecuteNow()
    {
      ShowPanel();
    }

    private void ShowPanel()
    {
      float duration = GetDur();
      m_heartPanel.Animate(duration);
      ZENLALIAAnalytics.instance.ResultsRevealHeartPanel(m_minigame, GetDur());
      TickHelper.SetTimeout(TimeSpan.FromSeconds(duration), OnPanelShown);
    }

    private void OnPanelShown(float _time)
    {
      try
      {
        m_heartPanel.EnableButton(true);    
        m_heartPanel.StartGlowAnimation();
      }
      catch (Exception e)
      {
        Logger.Error("Caught error while attempting to enable and start glowing the heart button. Error=" + e, null);
      }

      Finish();
    }

    private float GetDur()
    {
      if (ExecutionSpeed == ExecutionSpeed.Normal)
      {
        return m_heartPanel.Duration;
      }

      return 0f;
    }
  }
}
