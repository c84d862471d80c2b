/*
 * Fades every widget in the array to full opacity at once with a quad-out ease, then finishes. At
 * normal execution speed the fade lasts m_time seconds and Finish waits for a timeout of that
 * length; at any other speed the fade duration is zero.
 */
using System;
using ValleRia.Actions;
using ValleRia.Tick;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action fade a group of widgets in simultaneously.
  /// </summary>
  public class FadeInAction : AbstractAction
  {
    private UIWidget[] m_widgets;
    private float m_time;

    public FadeInAction(UIWidget[] _widgets, float _time)
    {
      m_widgets = _widgets;
      m_time = _time;
    }

    protected override void ExecuteNow()
    {
      FadeInWidgets();
    }

    private void FadeInWidgets()
    {
      for (int i = 0; i < m_widgets.Length; i++)
      {
        Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(GetTime(), 1.0f), Interpolation.type.QuadOut), m_widgets[i].gameObject);
      }

      // A zero duration means the fades complete immediately, so Finish runs at once and no
      // timeout is scheduled.
      if (GetTime() == 0f)
      {
        Finish();
      }
      else
      {
        TickHelper.SetTimeout(TimeSpan.FromSeconds(m_time), OnFadeIn);
      }
    }

    private void OnFadeIn(float _time)
    {
      Finish();
    }

    private float GetTime()
    {
      if (ExecutionSpeed == ExecutionSpeed.Normal)
      {
        return m_time;
      }

      return 0f;
    }
  }
}
