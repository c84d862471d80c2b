/*
 * Event object with a fixed identifier that carries the skill slider it refers to; the slider is
 * stored at construction and exposed read-only.
 */
using UnityEngine;
using ValleRia.Events;

namespace ZENLALIA.Flow {
    public class SkillSliderComplete : Event {
		
		public const string EVENT_ID = "SkillSliderComplete";
		private SkillSlider m_skillSlider;

		public SkillSliderComplete(SkillSlider _skillSlider)
            : base(EVENT_ID)
        {
			m_skillSlider = _skillSlider;
        }

        // public properties
        public SkillSlider SkillSlider {
            get { return m_skillSlider; }
        }

	} // class SkillSliderComplete

} // namespace ZENLALIA.Flow
