/*
 * Wraps a mistake-save effect and serializes it with the same keys ContextParserMistakeSave reads,
 * turning the game modes and the type back into their string forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Serialization;

namespace ZENLALIA.Perks
{
    public class MistakeSaveContext : AbstractEffectContext
	{
        public MistakeSaveContext(IList<MistakeSaveGameMode> _gameModes, MistakeSaveType _type, int _totalMistakes) : base("mistake-save")
        {
			SetEffect(new MistakeSaveEffect(_gameModes, _type, _totalMistakes));
		}

        /// <summary>
        /// Returns the serialization data associated with this instance.
        /// </summary>
        /// <returns>The serialization data</returns>
        public override SerializationData GetSerializationData()
        {
            MistakeSaveEffect effect = GetEffect<MistakeSaveEffect>();

            // Each game mode is converted to its string and the results are joined with commas, so
            // two modes become "a,b"; an empty list gives an empty string.
            string gameModeString = String.Join(",", effect.GameModes.ToList().ConvertAll(PerkUtils.GetMistakeSaveGameMode).ToArray());

            return CreateSerializationData(new Dictionary<string, object>
            {
                { "insanity_modes", gameModeString },
                { "affected_mistake_type", PerkUtils.GetMistakeSaveType(effect.Type) },
                { "total_mistakes", effect.TotalMistakes },
            });
        }
    }
}
