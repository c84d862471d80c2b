/*
 * Declares the perk and petbot contracts. These cover effect interfaces that carry tuning values,
 * executors that apply an AbstractPerkEffect with precalculated odds, and a helper that adjusts
 * scores, XP and tokens through ref parameters. Info, inventory and factory interfaces complete
 * the set, and IPerkComponentCreator builds the inventory from a slot provider. A second namespace
 * block adds level-based perk and reward lookups, session minigame list generation and the
 * difficulty type holder.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA.Perks
{
    public enum AreaOfEffectApplication
    {
        Minigame,
        EndOfSession
    }

    /// <summary>
    /// Each Update method takes its value by ref, so the caller must pass an initialized variable
    /// and reads the adjusted number back from it. ShouldCaptureMistake and the bonus getters
    /// return their results instead.
    /// </summary>
    public interface IPerkEffectExecutionHelper : ValleRia.Events.IEventDispatcher
    {
        void HandleMinigameStart(string _gameID);
        void HandlePlaySessionStart();
        /// <summary>
        /// Also receives a float speed bonus factor and writes the adjusted score back into _score.
        /// </summary>
        void UpdateLevelScore(IImmutableGameStats _stats, float _speedBonusFactor, ref float _score);
        bool ShouldCaptureMistake(IImmutableGameStats _stats);
        IList<BonusParams> GetTimeBonus(ValleRia.Utils.Time.IReadOnlyCountDown _countdown);
        IList<BonusParams> GetMovesBonus(int _currentMoves, int _maxMoves);
        void UpdateMinigameXP(string _minigame, PlaySessionMode _sessionMode, ref int _xp);
        void UpdateMinigameScore(string _minigame, PlaySessionMode _sessionMode, ref int _score);
        void UpdateMinigameTokens(string _minigame, PlaySessionMode _sessionMode, ref int _tokens);
        void GiveFreeEnergy(IList<GameResultInfo> _results, PlaySessionMode _mode, ZENLALIA.Content.IBasicMetrics _metrics);
        void ForceApplyRandomUseForEndGameEffects(PlaySessionMode _mode);
        IList<PerkEffectPair> EffectsAppliedInLastMinigame { get; }
        IDictionary<string, IList<PerkEffectPair>> EffectsAppliedInLastSession { get; }
        IDictionary<string, IList<PerkEffectRandomUse>> EndGameEffectsCalculatedInSession { get; }
    }

    /// <summary>
    /// Apply receives the effect together with odds already calculated as a RandomUseCalcResult.
    /// </summary>
    public interface IEffectExecutor
    {
        void Apply(AbstractPerkEffect _effect, RandomUseCalcResult _precalculatedOdds);
        void HandleNewMinigame();
        void HandleNewPlaySession();
    }

    /// <summary>
    /// Unlike the mistake, score and end-game effect interfaces below, this one does not extend
    /// IEffect, so it exposes no mode lists or random-use filter of its own. The same holds for
    /// IExtraMovesEffect.
    /// </summary>
    public interface IEnergyRefillEffect
    {
        int EnergyUnits { get; }
    }

    public interface IExtraMovesEffect
    {
        float ExtraPercent { get; }
    }

    public interface IMistakeSaveEffect : IEffect
    {
        IList<MistakeSaveGameMode> GameModes { get; }
        MistakeSaveType Type { get; }
        int TotalMistakes { get; }
    }

    /// <summary>
    /// Both this interface and IInGameScoreMistakeEffect declare ScoreMultiplier. A class
    /// implementing both can satisfy them with one public property or keep them apart by explicit
    /// implementation.
    /// </summary>
    public interface IInGameScoreSpeedEffect : IInGameScoreEffect, IEffect
    {
        float ScoreMultiplier { get; }
    }

    public interface IInGameScoreMistakeEffect : IInGameScoreEffect, IEffect
    {
        float ScoreMultiplier { get; }
        float ScorePenalty { get; }
    }

    public interface IEndGameEffect : IEffect
    {
        float Multiplier { get; }
    }

    public interface IPerkInfo
    {
        string ID { get; }

        int TotalRanks { get; }

        /// <summary>
        /// Effects are looked up per int rank. TotalRanks gives the count, and
        /// GetUnlockAvailabilityLevel maps a rank to an int level.
        /// </summary>
        IPerkEffectCollection RankEffects(int _rank);

        int GetUnlockAvailabilityLevel(int _rank);
    }

    public interface IPerkEffectCollection
    {
        void Add(AbstractPerkEffect _effect);

        void Clear();

        IList<AbstractPerkEffect> Effects { get; }
    }

    /// <summary>
    /// CreateInventory needs an IPerkInventorySlotProvider and CreateInfoProvider needs an
    /// IPerkInfoStorage. A slot provider, for instance one from CreateSlotProvider, must therefore
    /// exist before the inventory can be built.
    /// </summary>
    public interface IPerkComponentCreator
    {
        IPerkInventorySlotProvider CreateSlotProvider();
        IPerkInventory CreateInventory(IPerkInventorySlotProvider _slotProvider);
        IPerkInfoProvider CreateInfoProvider(IPerkInfoStorage _storage);
    }

    public interface IPerkInventoryCurrentSlotProvider
    {
        int AvailableSlots { get; }
    }

    /// <summary>
    /// Adds mutation to IReadOnlyPerkInventory: AddPerk and RemovePerk take a perk ID and return a
    /// bool, and the inventory also dispatches events.
    /// </summary>
    public interface IPerkInventory : IReadOnlyPerkInventory, ValleRia.Events.IEventDispatcher
    {
        bool AddPerk(string _perkID);
        bool RemovePerk(string _perkID);
    }
}

namespace ZENLALIA
{
    using System.Collections.Generic;

    /// <summary>
    /// Perk rewards by int level. The single lookups return one PerkRewardInfo, and
    /// GetPerksUpToLevel returns an IList.
    /// </summary>
    public interface IPerkAvailabilityProvider
    {
    	PerkRewardInfo GetPerkAtLevel(int _level);

    	IList<PerkRewardInfo> GetPerksUpToLevel(int _level);

        PerkRewardInfo GetPerkAtCurrentLevel();
        
        PerkRewardInfo GetNextNewUnlockedPerk();
        
        PerkRewardInfo GetPerkAtNextLevel();
        
        PerkRewardInfo GetNextAvailablePerk();
    }

    public interface IMinigameListGenerator
    {
        /// <summary>
        /// Takes an int total and returns an IList of game strings.
        /// </summary>
        IList<string> GetSessionGames(int _total);
    }

    public interface IPersonalizationDeterminer
    {
        bool IsPersonalized { get; }
    }

    /// <summary>
    /// GetRewawrdsUpToLevel returns a dictionary keyed by int, alongside the single-level
    /// GetRewardsAtLevel.
    /// </summary>
    public interface ILevelInfoProvider
    {
        Brimenex.Resources.ResourceCollection GetRewardsAtLevel(int _level);
        IDictionary<int, Brimenex.Resources.ResourceCollection> GetRewawrdsUpToLevel(int _level);
    }

    public interface IPlayDifficultyTypeProvider
    {
        PlayDifficultyType CurrentPlayDifficultyType { get; set; }
    }

}
