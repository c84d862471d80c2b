/*
 * Plays a sound once, then steps two parallel arrays of cover sprites, left and right, one frame
 * per interval tick. Each Update advances m_insaneCoverIndex, hides the previous sprite in both
 * arrays and shows the current one. When the index reaches the last position of the left array,
 * the interval receiver is handed back, the optional follow-up action runs and the action
 * finishes.
 */
using System;
using UnityEngine;
using ZENLALIA;
using ValleRia.Actions;
using ValleRia.Core;
using ValleRia.Tick;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action changes the difficulty labels to Insane and flash a red frame a couple of times
  /// </summary>
  public class ShowInsaneAction : AbstractAction
  {
    private const string SND_INSANE_ROUND_PANELS = "SND_INSANE_ROUND_PANELS";

    private UISprite[] m_insaneCoverLSprites;
    private UISprite[] m_insaneCoverRSprites;
    float m_frameDuration;
    int m_insaneCoverIndex;
    UISprite m_currentLeftFlickerSprite;
    UISprite m_currentRightFlickerSprite;
    IAction m_onInsaneShown;
    TickReceiver m_tickReceiver;

    public ShowInsaneAction(UISprite[] _insaneCoverLSprites, UISprite[] _insaneCoverRSprites, float _frameDuration, IAction _onInsaneShown)
    {
      m_insaneCoverLSprites = _insaneCoverLSprites;
      m_insaneCoverRSprites = _insaneCoverRSprites;
      m_frameDuration = _frameDuration;
      m_onInsaneShown = _onInsaneShown;
    }

    protected override void ExecuteNow()
    {
      ShowInsane();
    }

    private void ShowInsane()
    {
      m_insaneCoverIndex = 0;
      SoundManager.instance.PlaySoundOnce(SND_INSANE_ROUND_PANELS);

      m_tickReceiver = TickHelper.SetInterval(TimeSpan.FromSeconds(GetFrameDuration()), Update);
    }

    private void Update(float _time)
    {
      m_insaneCoverIndex++;

      // With 5 left sprites, ticks 1 to 3 show sprites 1 to 3 and tick 4 ends the animation, so
      // the last sprite is not shown here. The right array needs at least as many entries as are
      // shown from the left.
      if (m_insaneCoverIndex < m_insaneCoverLSprites.Length - 1)
      {
        m_insaneCoverLSprites[m_insaneCoverIndex-1].alpha = 0f;
        m_insaneCoverLSprites[m_insaneCoverIndex].alpha = 1f;
        m_insaneCoverRSprites[m_insaneCoverIndex-1].alpha = 0f;
        m_insaneCoverRSprites[m_insaneCoverIndex].alpha = 1f;
      }
      else
      {
        OnAnimationFinished();
      }
    }

    private void AnimateFlickering(float _time)
    {
      m_insaneCoverIndex = (m_insaneCoverIndex == m_insaneCoverLSprites.Length - 1) ? m_insaneCoverIndex++ : m_insaneCoverIndex--;

      m_currentLeftFlickerSprite.alpha = 0f;
      m_currentRightFlickerSprite.alpha = 0f;

      m_currentLeftFlickerSprite = m_insaneCoverLSprites[m_insaneCoverIndex];
      m_currentRightFlickerSprite = m_insaneCoverRSprites[m_insaneCoverIndex];
      m_currentLeftFlickerSprite.alpha = 1f;
      m_currentRightFlickerSprite.alpha = 1f;
    }

    private void OnAnimationFinished()
    {
      SW.TickAgent.RemoveListener(m_tickReceiver);

      // The follow-up action is optional; when given, it is started before this action calls
      // Finish.
      if (m_onInsaneShown != null)
      {
        m_onInsaneShown.Execute();
      }

      Finish();
    }

    private float GetFrameDuration()
    {
      if (ExecutionSpeed == ExecutionSpeed.Normal)
      {
        return m_frameDuration;
      }

      return 0f;
    }
  }
}
