/*
 * Scales progression values by a factor that depends on the difficulty mode. Timed mode uses a
 * factor of 1. Untimed mode uses a tunable float read from Vars. MaxProgress and each star bonus's
 * CorrectLevelIndex are scaled; all other members forward unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZENLALIA
{
    public class GameModeVarProviderDecorator : AbstractVarProviderDecorator
    {
        private DifficultyModeConfig m_config;

        public GameModeVarProviderDecorator(IGameCoreVarProvider _provider, DifficultyModeConfig _config) : base(_provider)
        {
            m_config = _config;
        }

        public override int MaxProgress => NormalizeIntByModeFactor(VarProvider.MaxProgress);

        /// <summary>
        /// Builds a new list on each read. Only the index is scaled, and Bonus is copied as is.
        /// </summary>
        public override IList<StarBonusConfig> StarBonuses
            => VarProvider.StarBonuses.ToList().ConvertAll(item => new StarBonusConfig(NormalizeIntByModeFactor(item.CorrectLevelIndex), item.Bonus));

        private float GameModeFactor { get { return m_config.Timed ? 1.0f : Vars.i.GetFloat("untimed_mode_level_progression_factor"); } }

        /// <summary>
        /// Multiplies, then floors and truncates to int. For example, a factor of 0.5 with 7 gives
        /// 3. The factor is read again on every call.
        /// </summary>
        private int NormalizeIntByModeFactor(int _value)
        {
            return (int)Math.Floor(GameModeFactor * _value);
        }
    }
}
