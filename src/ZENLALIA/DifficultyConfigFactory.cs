/*
 * Builds a difficulty configuration for one minigame from a play difficulty type and a skill rank.
 * Fixed and Insane use constant level-range providers with hard-coded arguments. SkillBased and
 * Relaxed build a SkillBasedLevelRangeProvider over a freshly built chain of var providers. Those
 * two differ only in the first flag given to DifficultyModeConfig: true for SkillBased, false for
 * Relaxed.
 */
namespace ZENLALIA
{
    public class DifficultyConfigFactory
    {
        string m_minigame;
        /// <summary>
        /// Assigned only by GetVarProvider. It stays null until CreateConfig runs with SkillBased
        /// or Relaxed, and it is replaced by each later such call.
        /// </summary>
        IGameCoreVarProvider m_varProvider;
        ISkillRankDifficultyPercentProvider m_difficultyProvider;
                
        public  DifficultyConfigFactory(string _minigame, ISkillRankDifficultyPercentProvider _difficultyProvider)
        {
            m_minigame = _minigame;
            m_difficultyProvider = _difficultyProvider;
        }

        public IDifficultyConfig CreateConfig(PlayDifficultyType _type, SkillRank _skillRank)
        {      
            switch(_type)
            {
                case PlayDifficultyType.Fixed:
                    return GetFixedConfig(_skillRank);
                case PlayDifficultyType.SkillBased:
                    return GetNormalConfig(_skillRank);
                case PlayDifficultyType.Relaxed:
                    return GetRelaxedConfig(_skillRank);
                case PlayDifficultyType.Insane:
                    return GetInsaneConfig(_skillRank);
                default: 
                    // Enum values without a case return null, so callers must handle a missing
                    // config.
                    return null;
            }
        }

        /// <summary>
        /// Returns the chain from the most recent SkillBased or Relaxed call. Fixed and Insane
        /// calls leave it untouched, so it may belong to an earlier call.
        /// </summary>
        public IGameCoreVarProvider CoreVarProvider { get { return m_varProvider; } }

        IDifficultyConfig GetFixedConfig(SkillRank _skillRank)
        {
            // No var provider chain is built here, so CoreVarProvider keeps whatever value it had.
            return new DifficultyConfig(new ConstLevelRangeProvider(1, 20, 20), new DifficultyModeConfig(true, InsanityLevel.NormalMode), _skillRank);
        }

        IDifficultyConfig GetNormalConfig(SkillRank _skillRank)
        {
            DifficultyModeConfig modeConfig = new DifficultyModeConfig(true, InsanityLevel.NormalMode);
            return new DifficultyConfig(GetRangeProvider(_skillRank, modeConfig), modeConfig, _skillRank);
        }
        
        IDifficultyConfig GetRelaxedConfig(SkillRank _skillRank)
        {
            DifficultyModeConfig modeConfig = new DifficultyModeConfig(false, InsanityLevel.NormalMode);
            return new DifficultyConfig(GetRangeProvider(_skillRank, modeConfig), modeConfig, _skillRank);
        }
        
        IDifficultyConfig GetInsaneConfig(SkillRank _skillRank)
        {
            // Same shape as the fixed config, but with InsanityLevel.InsaneMode and a one-value
            // constant range.
            return new DifficultyConfig(new ConstLevelRangeProvider(1, 1, 1), new DifficultyModeConfig(true, InsanityLevel.InsaneMode), _skillRank);
        }

        IMinigameLevelRangeProvider GetRangeProvider(SkillRank _skillRank, DifficultyModeConfig _modeConfig)
        {
            return new SkillBasedLevelRangeProvider(_skillRank, GetVarProvider(_modeConfig, _skillRank), m_difficultyProvider);
        }

        IGameCoreVarProvider GetVarProvider(DifficultyModeConfig _modeConfig, SkillRank _skillRank)
        {
            // Wraps in order: the minigame's base vars, then the mode decorator, then the
            // skill-rank decorator outermost.
            GameModeVarProviderDecorator provider1 = new GameModeVarProviderDecorator(new VarsGameVarProvider(m_minigame), _modeConfig);
            m_varProvider = new SkillRankVarProviderDecorator(provider1, _skillRank);
            return m_varProvider;
        }
    }
}
