/*
 * Holds an in-game score mistake effect built from a score multiplier and a penalty, registered
 * under the "in-game-score-mistake" trait. Serialization reads both values back from the effect
 * and writes them as "score_multiplier" and "score_penalty".
 */
using System.Collections.Generic;
using ValleRia.Serialization;

namespace ZENLALIA.Perks
{
	public class InGameScoreMistakeContext : AbstractEffectContext
	{
        public InGameScoreMistakeContext(float _scoreMultiplier, float _scorePenalty) : base("in-game-score-mistake")
        {
            SetEffect(new InGameScoreMistakeEffect(_scoreMultiplier, _scorePenalty));
		}

        /// <summary>
        /// Returns the serialization data associated with this instance.
        /// </summary>
        /// <returns>The serialization data</returns>
        public override SerializationData GetSerializationData()
        {
            InGameScoreMistakeEffect effect = GetEffect<InGameScoreMistakeEffect>();

            return CreateSerializationData(new Dictionary<string, object>
            {
                { "score_multiplier", effect.ScoreMultiplier },
                { "score_penalty", effect.ScorePenalty },
            });
        }
    }
}
