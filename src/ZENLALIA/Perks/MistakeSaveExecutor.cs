/*
 * Decides whether the latest mistake is forgiven and counts forgiven mistakes per insanity level
 * within a minigame. SetStats must be called before applying. Each application passes the type
 * filter, then the game-mode filter, then the random check (skipped when forced), and stores the
 * outcome for CapturedMistake. A positive outcome increments the counter for the current level,
 * which TotalMistakes adds to the stats' wrong answers. HandleNewMinigameCustom zeroes both
 * counters.
 */
using System.Collections.Generic;
using ZENLALIA;
using ValleRia.Logging;

namespace ZENLALIA.Perks
{	
	public class MistakeSaveExecutor : AbstractEffectExecutor
	{
		private bool m_lastAttemptCapturedMistake;
		private IImmutableGameStats m_stats;
		private IDictionary<InsanityLevel, int> m_capturedMistakesByInsanity;
		
		public MistakeSaveExecutor() : base(PerkConsts.MISTAKE_SAVE_TRAIT)
		{
			// Both levels are seeded because the increment and lookups use the indexer, which
			// throws for a missing key.
			m_capturedMistakesByInsanity = new Dictionary<InsanityLevel, int>()
			{
				{InsanityLevel.NormalMode, 0},
				{InsanityLevel.InsaneMode, 0}
			};
			
			m_lastAttemptCapturedMistake = false;
		}

		public void SetStats(IImmutableGameStats _stats)
		{
			m_stats = _stats;
		}
		
		public bool CapturedMistake
		{
			get { return m_lastAttemptCapturedMistake; }
		}

		public override void HandleNewMinigameCustom()
		{
			this.m_capturedMistakesByInsanity[InsanityLevel.NormalMode] = 0;
			this.m_capturedMistakesByInsanity[InsanityLevel.InsaneMode] = 0;		 	
		}
		
		protected override void ApplyCustom(AbstractPerkEffect _effect, bool _force)
		{
			var efct = _effect as IMistakeSaveEffect;
				
			bool isCapturedMistake = false;
						
			isCapturedMistake = CheckCapturedByType(efct, m_stats);
						
			if (isCapturedMistake)
			{
				isCapturedMistake = CheckCapturedByGameMode(efct, m_stats);
			}
			
			if (isCapturedMistake)
			{
				var mistakes = TotalMistakes;
				if (!_force)
				{
					// This odds check also receives the current mistake total.
					if (!CheckRandomPass(_effect, mistakes))
					{
						Logger.Debug("RandomUse blocked the mistake capture, sorry for that.");
						isCapturedMistake = false;
					}
					else
					{
						Logger.Debug("RandomUse allowed the mistake capture!");
					}
				}
				else
				{
					Logger.Debug("Forced to apply mistake capture.");
					isCapturedMistake = true;
				}
			}

			// Overwritten on every application, so CapturedMistake reflects only the latest call.
			m_lastAttemptCapturedMistake = isCapturedMistake;

			if (m_lastAttemptCapturedMistake)
			{
                var insan = CurrentInsanityLevel;
				m_capturedMistakesByInsanity[insan]++;
			}
		}

		private InsanityLevel CurrentInsanityLevel
		{
			get { return m_stats.InsaneRound ? InsanityLevel.InsaneMode : InsanityLevel.NormalMode; }
		}
		
		private bool CheckCapturedByType(IMistakeSaveEffect _effect,
		    IImmutableGameStats _stats)
		{
			switch (_effect.Type)
			{
			case MistakeSaveType.First:
				return CheckCapturedByFirstMistakesFilter(_effect, _stats);
			
			case MistakeSaveType.All:
				return true; // Any mistake is eligible to be forgotten!
			
			default:
				return false; // No recognized type!
			}
		}
		
		/// <summary>
		/// Example: a limit of 2 with 1 wrong answer and 0 captures gives 1 &lt; 2, so the mistake
		/// qualifies. After one capture the total is 2, and further mistakes at that level no
		/// longer qualify.
		/// </summary>
		private bool CheckCapturedByFirstMistakesFilter(IMistakeSaveEffect _effect, IImmutableGameStats _stats)
		{
			var totalUserMistakes = TotalMistakes; 

			var maxOffenses = _effect.TotalMistakes;
			return (totalUserMistakes < maxOffenses);
		}
		
		private bool CheckCapturedByGameMode(IMistakeSaveEffect _effect, IImmutableGameStats _stats)
		{
            MistakeSaveGameMode currentGameMode;
			// Only Insane and Regular are produced, so a GameModes list without the matching entry
			// rejects every mistake in that kind of round.
			if (_stats.InsaneRound)
			{
				currentGameMode = MistakeSaveGameMode.Insane;				
			}
			else
			{
				currentGameMode = MistakeSaveGameMode.Regular;
			}
			
			return _effect.GameModes.Contains(currentGameMode);
        }

        private int TotalMistakes
        {
            get
            {
                var insan = CurrentInsanityLevel;
                return m_stats.WrongAnswers + m_capturedMistakesByInsanity[insan];
            }
        }
	}
}
