/*
 * Puts a star sprite at a given starting alpha and uniform scale, then tweens it to full opacity
 * and scale 1 with a quad-out ease, finishing after the same delay.
 */
using System;
using ValleRia.Actions;
using ValleRia.Tick;
using UnityEngine;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action shows a star
  /// </summary>
  public class ShowStarAction : AbstractAction
  {
    private UISprite m_star;
    private float m_alpha;
    private float m_scale;

    public ShowStarAction(UISprite _star, float _alpha, float _scale)
    {
      m_star = _star;
      m_alpha = _alpha;
      m_scale = _scale;
    }

    protected override void ExecuteNow()
    {
      ShowStar();
    }

    private void ShowStar()
    {
      m_star.alpha = m_alpha;
      m_star.transform.localScale = m_scale * Vector3.one;
      // 0.1 seconds at normal speed and zero otherwise; for example, a start scale of 2 shrinks to
      // 1 over that time.
      float time = GetDur();
      Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(time, 1.0f), Interpolation.type.QuadOut), m_star.gameObject);
      Anims.Perform(new Anims.ActionEase(new Anims.ScaleTo(time, 1f), Interpolation.type.QuadOut), m_star.gameObject);
      TickHelper.SetTimeout(TimeSpan.FromSeconds(time), OnStarShown);
    }

    private void OnStarShown(float _time)
    {
      Finish();
    }

    private float GetDur()
    {
      if (ExecutionSpeed == ExecutionSpeed.Normal)
      {
        return 0.1f;
      }

      return 0f;
    }
  }
}
