/*
 * Grants a time bonus at the start or the end of a countdown, at most once per effect type in each
 * minigame. SetCountdown must supply the countdown before any application. ApplyCustom clears the
 * previous bonus, picks the start or end check by the effect's class, and records the type when a
 * bonus is awarded. TimeBonus holds the award from the latest call or null, and
 * HandleNewMinigameCustom forgets the recorded types.
 */
using System;
using ZENLALIA;
using ValleRia.Logging;
using ValleRia.Utils.Time;
using System.Collections.Generic;

namespace ZENLALIA.Perks
{	
	public class TimeExtensionExecutor : AbstractEffectExecutor
	{        
		private BonusParams m_awardedBonus;
        private IList<string> m_awardedTypesDuringMinigame;
        private IReadOnlyCountDown m_countDown;

        public TimeExtensionExecutor() : base(PerkConsts.TIME_EXTENSION_END_TRAIT, PerkConsts.TIME_EXTENSION_START_TRAIT)
        {
            m_countDown = null;
            m_awardedTypesDuringMinigame = new List<string>();
        }

        public void SetCountdown(IReadOnlyCountDown _countdown)
		{
            m_countDown = _countdown;
		}

		public BonusParams TimeBonus
		{
			get { return m_awardedBonus; }
		}

		public override void HandleNewMinigameCustom()
		{
            m_awardedTypesDuringMinigame.Clear();            
		}

		protected override void ApplyCustom(AbstractPerkEffect _effect, bool _force)
		{
            var efct = _effect as ITimeExtensionEffect;
            m_awardedBonus = null;
            bool added = false;
            
            // Dispatch uses the concrete classes, so another ITimeExtensionEffect type awards
            // nothing.
            if (_effect is TimeExtensionEndEffect)
			{
                added = CheckAddTimeAtEnd(_effect, efct.TimeBonus, _force);
			}
            else if (_effect is TimeExtensionStartEffect)
			{
                added = CheckAddTimeAtStart(_effect, efct.TimeBonus, _force);
			}

            if (added)
                m_awardedTypesDuringMinigame.Add(_effect.EffectType);
		}

        private bool CheckAddTimeAtStart(AbstractPerkEffect _effect, TimeSpan _time, bool _force)
        {
            // The cast truncates, so this holds for an elapsed time from 1 second up to just under
            // 2, e.g. 1.8 s gives 1 and 0.9 s gives 0.
            if (((int)m_countDown.ElapsedTime.TotalSeconds) == 1)
			{
                return CheckAddTime(_effect, _time, _force);
			}

            return false;
        }

        private bool CheckAddTimeAtEnd(AbstractPerkEffect _effect, TimeSpan _time, bool _force)
        {
            // Same one-second window, measured as the time left before zero.
            if (((int)m_countDown.TimeToZero.TotalSeconds) == 1)
			{
                return CheckAddTime(_effect, _time, _force);
			}

            return false;
        }
        
        private bool CheckAddTime(AbstractPerkEffect _effect, TimeSpan _time, bool _force)
        {
            // Without this check, every call inside the one-second window would award again.
            if (m_awardedTypesDuringMinigame.Contains(_effect.EffectType))
			{
                Logger.Debug("TimeExtension of type '" + _effect.EffectType +
                        "' has already been applied in this mini game session, and will not be applied again.");
				return false;
			}
			
            if (!_force)
			{
				if (!CheckRandomPass(_effect))
				{
					Logger.Debug("RandomUse blocked the time extension, better luck next time.");
					return false;
				}

                m_awardedBonus = new BonusParams(new Bonus(_time), BonusType.TimePerk);				
                return true;
			}

            Logger.Debug("Forced to apply time extension.");
            m_awardedBonus = new BonusParams(new Bonus(_time), BonusType.TimePerk);				
            return true;
		}
	}
}
