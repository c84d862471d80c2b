/*
 * Rotates a difficulty pointer and a gauge by given angles with a quad in-out ease and plays a
 * rising or falling sound. When the skill rank changes, it also cross-fades glow sprites from the
 * old rank to the new one. All tweens and the finishing timeout share the duration from GetDur,
 * which depends on how many ranks were jumped and on the execution speed. OnDifficultyShown hands
 * back the stored timeout receiver and finishes the action.
 */
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Core;
using ValleRia.Tick;

namespace ZENLALIA.Flow.Results
{
  /// <summary>
  /// This action changes rotates the next gauge to the next difficulty.
  /// </summary>
  public class ShowDifficultyGaugeAction : AbstractAction
  {
    /// <summary>
    /// Sound keys chosen by ChooseSound: UP for a negative pointer angle, DOWN for a positive one,
    /// and the 2 variants for jumps of more than one rank.
    /// </summary>
    private const string SND_DIFF_UP1 = "SND_DIFFICULTY_UP1";
    private const string SND_DIFF_UP2 = "SND_DIFFICULTY_UP2";
    private const string SND_DIFF_DOWN1 = "SND_DIFFICULTY_DOWN1";
    private const string SND_DIFF_DOWN2 = "SND_DIFFICULTY_DOWN2";

    private UISprite m_difficultyPointer;
    private UISprite m_difficultyGauge;
    private UISprite[] m_difficultyPointerSprites;
    private float m_pointerAngle;
    private float m_gaugeAngle;
    private SkillRank m_skillRankBefore;
    private SkillRank m_skillRankAfter;
    float m_time;

    private TickReceiver m_tickReceiver;

    public ShowDifficultyGaugeAction(UISprite _difficultyPointer, UISprite _difficultyGauge, UISprite[] _difficultyPointerSprites, float _pointerAngle, float _gaugeAngle, SkillRank _skillRankBefore, SkillRank _skillRankAfter)
    {
      m_difficultyPointer = _difficultyPointer;
      m_difficultyGauge = _difficultyGauge;
      m_difficultyPointerSprites = _difficultyPointerSprites;
      m_pointerAngle = _pointerAngle;
      m_gaugeAngle = _gaugeAngle;
      m_skillRankBefore = _skillRankBefore;
      m_skillRankAfter = _skillRankAfter;
    }

    protected override void ExecuteNow()
    {
      RotateDifficulty();
    }

    private void RotateDifficulty()
    {
      Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(GetDur(), m_pointerAngle), Interpolation.type.QuadInOut), m_difficultyPointer.gameObject);
      Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(GetDur(), m_gaugeAngle), Interpolation.type.QuadInOut), m_difficultyGauge.gameObject);

      string sound = ChooseSound();

      // A zero pointer angle yields an empty key, and then no sound is played.
      if (!string.IsNullOrEmpty(sound))
      {
        ActionFactory.CreatePlaySound(sound, false).Execute();
      }

      // Equal ranks mean only the pointer and gauge move, so the glow sprites keep their current
      // alpha.
      if (m_skillRankBefore != m_skillRankAfter)
      {
        ShowGlowAnimation();
      }

      m_tickReceiver = TickHelper.SetTimeout(GetDur(), OnDifficultyShown);
    }

    private void OnDifficultyShown(float _time)
    {
      SW.TickAgent.RemoveListener(m_tickReceiver);
      Finish();
    }

    private void ShowGlowAnimation()
    {
      UISprite glowBeforeSprite = GetGlowSprite(m_difficultyPointerSprites, m_skillRankBefore);
      UISprite glowAfterSprite = GetGlowSprite(m_difficultyPointerSprites, m_skillRankAfter);
      Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(GetDur(), 0f), Interpolation.type.QuadOut), glowBeforeSprite.gameObject);
      Anims.Perform(new Anims.ActionEase(new Anims.FadeTo(GetDur(), 1f), Interpolation.type.QuadOut), glowAfterSprite.gameObject);
    }

    private UISprite GetGlowSprite(UISprite[] _glowSprites, SkillRank _skillRank)
    {
      // The rank value is used directly as the array index, so the glow array needs an entry for
      // every rank value that can occur.
      int rankValue = SkillRankUtils.GetRankValue(_skillRank);
      return _glowSprites[rankValue];
    }

    private float GetDur()
    {
      if (ExecutionSpeed == ExecutionSpeed.Normal)
      {
        int rankBeforeValue = SkillRankUtils.GetRankValue(m_skillRankBefore);
        int rankAfterValue = SkillRankUtils.GetRankValue(m_skillRankAfter);
        // For example, ranks with values 1 and 3 give a jump of 2, which selects the long
        // duration; values 2 and 3 give 1 and select the short one.
        int jump = System.Math.Abs(rankBeforeValue - rankAfterValue);

        if (jump > 1)
        {
          return Vars.i.GetFloat("SND_DIFFICULTY_LONG_DUR");
        }
        else
        {
          return Vars.i.GetFloat("SND_DIFFICULTY_SHORT_DUR");
        }
      }

      // Outside normal speed every tween and the timeout use zero duration, so the pointer and
      // gauge snap to their end state.
      return 0f;
    }

    private string ChooseSound()
    {
      int rankBeforeValue = SkillRankUtils.GetRankValue(m_skillRankBefore);
      int rankAfterValue = SkillRankUtils.GetRankValue(m_skillRankAfter);
      int jump = System.Math.Abs(rankBeforeValue - rankAfterValue);

      if (m_pointerAngle < 0f)
      {
        if (jump > 1)
        {
          return SND_DIFF_UP2;
        }
        else
        {
          return SND_DIFF_UP1;
        }
      }
      else if (m_pointerAngle > 0f)
      {
        if (jump > 1)
        {
          return SND_DIFF_DOWN2;
        }
        else
        {
          return SND_DIFF_DOWN1;
        }
      }
      else
      {
        return string.Empty;
      }
    }
  }
}
