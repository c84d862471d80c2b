using System.Collections.Generic;
using ValleRia.Serialization;
using Brimenex.Resources;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// A context providing the functionality of <see cref="AbstractEndGameEffect">end game effects</see>.
    /// </summary>
    public class EndGameEffectContext : AbstractEffectContext
    {
        /// <summary>
        /// The key under which the multiplier is written back, so each trait can use its own field
        /// name.
        /// </summary>
        private string m_multiplierKey;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="_multiplier">A multiplier.</param>
        /// <param name="_trait">The trait name.</param>
        /// <param name="_multiplierKey">The multiplier serialization key.</param>
        public EndGameEffectContext(float _multiplier, string _trait, string _multiplierKey)
            : base(_trait)
        {
            // Stored before the effect is created. Serialization reads it later.
            m_multiplierKey = _multiplierKey;

            SetEffect(CreateEffect(_trait, _multiplier));
        }

        /// <summary>
        /// Maps the trait to its effect class. An unknown trait gives null.
        /// </summary>
        private AbstractEndGameEffect CreateEffect(string _trait, float _multiplier)
        {
            switch (_trait)
            {
                case "end-game-score":
                    return new EndGameScoreEffect(_multiplier);

                case "end-game-xp":
                    return new EndGameXPEffect(_multiplier);

                case "end-game-tokens":
                    return new EndGameTokensEffect(_multiplier);

                // With a null effect, serialization would dereference null when reading
                // Multiplier.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the serialization data associated with this instance.
        /// </summary>
        /// <returns>The serialization data</returns>
        public override SerializationData GetSerializationData()
        {
            AbstractEndGameEffect effect = GetEffect<AbstractEndGameEffect>();

            return CreateSerializationData(new Dictionary<string, object>
            {
                { m_multiplierKey, effect.Multiplier },
            });
        }
    }
}
