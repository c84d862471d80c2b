/*
 * Slides a skill gauge to a value with the given time and easing. It plays an up or down sound by
 * the sign of the change and finishes when the slider raises SkillSliderComplete.
 */
using UnityEngine;
using ValleRia.Actions;
using ValleRia.Events;

namespace ZENLALIA.Flow
{
	public class SlideSkillAction : AbstractAction
	{
        private const string SND_SKILL_GAUGE_UP = "SND_SKILL_GAUGE_UP";
        private const string SND_SKILL_GAUGE_DOWN = "SND_SKILL_GAUGE_DOWN";

		private SkillSlider m_skillSlider;
		private float m_value;
		private float m_diff;
		private float m_time;
		private Interpolation.type m_easing;
		
		public SlideSkillAction(SkillSlider _skillSlider, float _value, float _diff, float _time, Interpolation.type _easing)
		{
			m_skillSlider = _skillSlider;
			m_value = _value;
			m_diff = _diff;
			m_time = _time;
			m_easing = _easing;
		}
		protected override void ExecuteNow()
		{
			// The listener is registered before SlideTo, so a completion raised during that call
			// is not missed.
			EventReceiver<SkillSliderComplete>.ListenOnce(m_skillSlider, delegate(SkillSliderComplete ev) 
			{
				Finish();
			} );
            PlaySound();
			m_skillSlider.SlideTo(m_value, GetDur(), m_easing);
		}
        private void PlaySound()
        {
            // A zero difference plays no sound at all.
            if (m_diff > 0)
            {
                SoundManager.instance.PlaySoundOnce(SND_SKILL_GAUGE_UP);
            }
            else if (m_diff < 0)
            {
                SoundManager.instance.PlaySoundOnce(SND_SKILL_GAUGE_DOWN);
            }
        }
		
		private float GetDur()
		{
			// Any speed other than Normal gives a duration of 0, so a 1.5 second slide becomes
			// instant.
			if(ExecutionSpeed == ExecutionSpeed.Normal)
			{
				return m_time;
			}
			else
			{
				return 0;
			}
		}
	}
}
