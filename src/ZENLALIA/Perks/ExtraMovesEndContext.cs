using System.Collections.Generic;
using ValleRia.Serialization;

namespace ZENLALIA.Perks {
	/// <summary>
	/// Placed when perk is configured to modify moves at the end of the game.
	/// </summary>
    public class ExtraMovesEndContext : AbstractEffectContext
	{
		/// <summary>
		/// The trait name matches ContextParserExtraMovesEnd, so the serialized form round-trips
		/// through that parser.
		/// </summary>
		public ExtraMovesEndContext(float _extraPercent) : base("extra-moves-end") {
            SetEffect(new ExtraMovesEffect(_extraPercent));
		}

        /// <summary>
        /// Returns the serialization data associated with this instance.
        /// </summary>
        /// <returns>The serialization data</returns>
        public override SerializationData GetSerializationData()
        {
            ExtraMovesEffect effect = GetEffect<ExtraMovesEffect>();

            return CreateSerializationData(new Dictionary<string, object> {
                { "moves_percent", effect.ExtraPercent },
            });
        }
    }
}
