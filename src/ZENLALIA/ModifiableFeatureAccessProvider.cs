/*
 * Test provider whose per-feature switches can be flipped at run time with SetEnabled.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA
{
    /**
     * DO NOT USE IN PRODUCTION!!!
     * Useful so step through multiple test scenarios without resetting state every time.
     */
    public class ModifiableFeatureAccessProvider : BasicFeatureAccessProvider
    {
        private IDictionary<GameFeature, bool> m_switches;

        public ModifiableFeatureAccessProvider()
        {
            m_switches = new Dictionary<GameFeature, bool>();

            // Seeding every enum value with false gives GetSwitch a key for each defined feature.
            // An undefined cast value would throw KeyNotFoundException.
            foreach (GameFeature feature in Enum.GetValues(typeof(GameFeature)))
            {
                SetEnabled(feature, false);
            }
        }

        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            return GetSwitch(_feature);
        }

        /// <summary>
        /// This adds or overwrites the switch, and the next query sees the change at once.
        /// </summary>
        public void SetEnabled(GameFeature _feature, bool _enable)
        {
            m_switches[_feature] = _enable;
        }

        private bool GetSwitch(GameFeature _feature)
        {
            return m_switches[_feature];
        }
    }
}
