/*
 * Wraps an energy refill effect under the "energy-refill-best-score" trait, the same trait
 * ContextParserEnergyRefill reports. It serializes the unit count under "energy_units", the key
 * that parser reads, so a context can be written and parsed back.
 */
using System.Collections.Generic;
using ValleRia.Serialization;

namespace ZENLALIA.Perks
{
	public class EnergyRefillContext : AbstractEffectContext
	{
        public EnergyRefillContext(int _units) : base ("energy-refill-best-score")
        {
            SetEffect(new EnergyRefillEffect(_units));
		}

        /// <summary>
        /// Returns the serialization data associated with this instance.
        /// </summary>
        /// <returns>The serialization data</returns>
        public override SerializationData GetSerializationData()
        {
            EnergyRefillEffect effect = GetEffect<EnergyRefillEffect>();

            return CreateSerializationData(new Dictionary<string, object>
            {
                { "energy_units", effect.EnergyUnits },
            });
        }
    }
}
