/*
 * Holds an in-game score speed effect for the "in-game-score-speed" trait. The effect is created
 * in the constructor, and GetSerializationData reads its multiplier back to write it under
 * "score_multiplier".
 */
using System.Collections.Generic;
using ValleRia.Serialization;

namespace ZENLALIA.Perks
{
	public class InGameScoreSpeedContext : AbstractEffectContext
	{
        public InGameScoreSpeedContext(float _scoreMultiplier) : base("in-game-score-speed")
        {
            SetEffect(new InGameScoreSpeedEffect(_scoreMultiplier));
		}

        /// <summary>
        /// Returns the serialization data associated with this instance.
        /// </summary>
        /// <returns>The serialization data</returns>
        public override SerializationData GetSerializationData()
        {
            InGameScoreSpeedEffect effect = GetEffect<InGameScoreSpeedEffect>();

            return CreateSerializationData(new Dictionary<string, object>
            {
                { "score_multiplier", effect.ScoreMultiplier },
            });
        }
    }
}
