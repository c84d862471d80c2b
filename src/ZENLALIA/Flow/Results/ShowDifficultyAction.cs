/*
 * Flips the difficulty label like a card while stepping through a row of difficulty sprites,
 * swapping the label text halfway. ShowDifficulty starts an interval of m_frameDuration seconds.
 * On each tick, Update advances m_currentIndex, shows that sprite, hides the previous one and sets
 * the label's y scale from m_widgetScale. On the middle tick the label text changes to the after
 * value. On the tick where the index reaches the sprite count, the interval receiver is handed
 * back and the action finishes.
 */
using System;
using ValleRia.Actions;
using ValleRia.Core;
using ValleRia.Tick;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action changes the main difficulty title and changes the difficulty sprites
  /// </summary>
  public class ShowDifficultyAction : AbstractAction
  {
    UISprite[] m_difficultySprites;
    UILabel m_difficultyLabel;
    UIWidget m_difficultyBeforeWidget;
    UIWidget m_difficultyAfterWidget;
    string m_beforeDifficulty;
    string m_afterDifficulty;
    float m_frameDuration;
    int m_currentIndex;
    Action m_currentUpdate;
    UIWidget m_currentWidget;
    float[] m_widgetScale;
    UILabel m_beforeTitleLabel;
    UILabel m_afterTitleLabel;
    int m_middleFrame;
    TickReceiver m_tickReceiver;

    public ShowDifficultyAction(UISprite[] _difficultySprites, UILabel _difficultyLabel, string _beforeDifficulty, string _afterDifficulty, float _frameDuration)
    {
      m_difficultySprites = _difficultySprites;
      m_difficultyLabel = _difficultyLabel;
      m_beforeDifficulty = _beforeDifficulty;
      m_afterDifficulty = _afterDifficulty;
      m_frameDuration = _frameDuration;
      // Y scale for each frame index: the label shrinks to zero at index 3 and grows back. Sprite
      // counts above 7 would index past this table.
      m_widgetScale = new float[]{ 1f, 0.6f, 0.3f, 0.0f, 0.3f, 0.6f, 1f };
      // With 7 sprites this is 3, so the text swap lands on the frame where the label scale is 0.
      m_middleFrame = (int)(m_difficultySprites.Length * 0.5f);
      m_difficultyLabel.text = _beforeDifficulty;
    }

    protected override void ExecuteNow()
    {
      ShowDifficulty();
    }

    private void ShowDifficulty()
    {
      m_currentIndex = 0;
      m_tickReceiver = TickHelper.SetInterval(TimeSpan.FromSeconds(m_frameDuration), Update);
    }

    private void Update(float _time)
    {
      m_currentIndex++;

      if (m_currentIndex == m_middleFrame)
      {
        SwitchDifficultyLabel();
        UpdateCurrentFrame();
      }
      else if (m_currentIndex == m_difficultySprites.Length)
      {
        OnDifficultyShown();
      }
      else
      {
        UpdateCurrentFrame();
      }
    }

    private void SwitchDifficultyLabel()
    {
      m_difficultyLabel.alpha = 0f;
      m_difficultyLabel.text = m_afterDifficulty;
    }

    private void UpdateCurrentFrame()
    {
      m_difficultyLabel.alpha = 1f;
      UnityEngine.Vector3 scale = m_difficultyLabel.transform.localScale;
      scale.y = m_widgetScale[m_currentIndex];
      m_difficultyLabel.transform.localScale = scale;

      m_difficultySprites[m_currentIndex].alpha = 1f;
      m_difficultySprites[m_currentIndex - 1].alpha = 0f;
    }

    private void OnDifficultyShown()
    {
      SW.TickAgent.RemoveListener(m_tickReceiver);
      Finish();
    }
  }
}
