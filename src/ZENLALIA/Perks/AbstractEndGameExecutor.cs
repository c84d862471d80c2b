/*
 * Scales an integer end-of-game value by an effect's multiplier. Callers seed it with
 * SetInitialValue, each applied effect may multiply it in place, and ProcessedValue returns the
 * running result. Application stops early in three cases: the current play session mode is not in
 * the effect's supported list, the multiplier is -10000 or lower, or an unforced call fails the
 * random check. Successive applications compound, so 10 with multipliers 2 and then 1.5 ends at
 * 30.
 */
using System;
using ValleRia.Collections;
using ValleRia.Logging;

namespace ZENLALIA.Perks
{	
	public class AbstractEndGameExecutor : AbstractEffectExecutor
	{
        /// <summary>
        /// Running value, overwritten by SetInitialValue and rescaled by every successful
        /// application.
        /// </summary>
        private int m_value;
        private string m_name;

        public AbstractEndGameExecutor(string _trait) : base(_trait)
        {
            m_name = _trait;
        }

        public void SetInitialValue(int _tokens)
		{
			m_value = _tokens;
		}
		
		public int ProcessedValue
		{
			get { return m_value; }
        }

        public string Name
        {
            get { return m_name; }
        }

        protected override void ApplyCustom(AbstractPerkEffect _effect, bool _force)
		{
            var efct = _effect as IEndGameEffect;

            if (!efct.SupportedPlaySessionModes.Contains(CurrentPlaySessionMode))
            {
                Logger.Debug("Cannot apply '" + Name + "' effect because the " +
                    "current session mode:" + CurrentPlaySessionMode +
                    " is not among the ones supported: " + efct.SupportedPlaySessionModes.Dump());
                return ;
            }

            if (efct.Multiplier <= -10000)
			{
				Logger.Debug("Multiplier for '" + Name + "' was invalid (" + efct.Multiplier + ") so we won't be applying it.");
                return;
            }

            if (!_force)
            {
                if (!CheckRandomPass(_effect))
                {
                    Logger.Debug("RandomUse blocked the '" + Name + "' result multiplication, sorry for that.");
                    return;
                }

                Logger.Debug("RandomUse allowed the '" + Name + "' result multiplication" +
                             ", will now apply multiplier=" + efct.Multiplier);
            }
            else
            {

                Logger.Debug("Forced to apply '" + Name + "' result multiplication" +
                             ", will now apply multiplier=" + efct.Multiplier);
            }

            if (efct.Multiplier > -10000)
            {
                // Math.Floor rounds down, so 7 × 1.5 = 10.5 becomes 10 and 7 × -0.5 = -3.5 becomes
                // -4.
                this.m_value = (int)Math.Floor(this.m_value * efct.Multiplier);
                Logger.Debug("Value after multiplier=" + this.m_value);
            }
        }		
	}
}
