/*
 * Describes a perk effect's random-use filter and the session, energy and time modes it supports,
 * each given as a list.
 */
using System.Collections.Generic;

namespace ZENLALIA.Perks
{
    public interface IEffect
    {
        IRandomUseFilter RandomUse { get; }
        IList<PlaySessionMode> SupportedPlaySessionModes { get; }
        IList<EnergyConsumptionMode> SupportedEnergyModes { get; }
        IList<TimeMode> SupportedTimeModes { get; }
    }
}
