using System;
using ValleRia.Events;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// An event fired when a perk is executed.
    /// </summary>
    public class PerkExecutionEvent : Event, IQueuedBriefNotificationInfo
    {
        /// <summary>
        /// Every instance is raised under this one ID.
        /// </summary>
        public const string EVENT_ID = "EffectExecution";

        private string m_perkID;
        private string m_effectType;

        public PerkExecutionEvent(string _perkID, string _effectType)
            : base(EVENT_ID)
        {
            m_perkID = _perkID;
            m_effectType = _effectType;
        }

        /// <summary>
        /// Gets the identifier of the perk affecting game play.
        /// </summary>
        /// <value>The perk identifier.</value>
        public string PerkID
        {
            get
            {
                return m_perkID;
            }
        }

        /// <summary>
        /// Gets the effect type of the executed perk ability.
        /// </summary>
        /// <value>The type of the effect.</value>
        public string EffectType
        {
            get
            {
                return m_effectType;
            }
        }

        public override string ToString()
        {
            return String.Format("[PerkExecutionEvent: PerkID={0}, EffectType={1}]", PerkID, EffectType);
        }
    }
}
