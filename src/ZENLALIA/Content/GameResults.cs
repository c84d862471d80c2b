/*
 * Holds the outcome of one played minigame as public fields, which GameScoreAgent reads to update
 * metrics, XP and tokens; GetPlayModeConfig bundles the session mode with the timed and insanity
 * flags.
 */
using ValleRia.Utils;

namespace ZENLALIA.Content
{
	public class GameResults
	{
		public PlaySessionMode mode;
		public bool insanityMode;
		public bool timedMode;
		public string minigame;
		public SkillRank difficulty;
		public int hits;
		public int misses;
		public float bonusLevel;
		public float bonusLevelUnlimited;
		public float accuracy;
		public bool flawless;
		public int score;
		public int insaneRounds;
		public int maxStreak;
		public float reactionFactor;
		public int duration;

        
        public CompletePlayModeConfig GetPlayModeConfig()
        {
	        return new CompletePlayModeConfig( mode,
                                               timedMode, 
                                               insanityMode);
        }
	}
}
