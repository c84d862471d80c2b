using System;
using System.Collections.Generic;
using ValleRia.Collections;

namespace ZENLALIA.Perks
{
    /// <summary>
    /// Outcome of the random-use roll of a perk effect.
    /// </summary>
    public enum RandomUseCalcResult
    {
        Unprocessed,
        Allowed,
        NotAllowed,
        Blocked
    }

    /// <summary>
    /// Which mistakes a mistake-save perk absorbs: the first one only, or all of them.
    /// </summary>
    public enum MistakeSaveType
    {
        First,
        All,
        PLAYER_REGULAR
    }

    public enum MistakeSaveGameMode
    {
        Regular,
        Insane
    }

    /// <summary>
    /// Decides by its odds whether an effect is used at a given use index.
    /// </summary>
    public interface IRandomUseFilter
    {
        bool CheckPass(int _index);
        string Serialize();
    }

    /// <summary>
    /// Keeps the random-use results rolled for each minigame and perk effect in a play session.
    /// </summary>
    public interface IRandomUseResultProvider
    {
        void HandleEffectRandomUseResult(string _minigame, string _perkID, AbstractPerkEffect _effect, RandomUseCalcResult _randomUseResult);
        void HandlePerkEffectUsed(string _perkID, AbstractPerkEffect _effect);
        void Clear();
        IDictionary<string, IList<PerkEffectRandomUse>> EndGameEffectsCalculatedInSession { get; }
        RandomUseCalcResult GetStoredRandomUseResult(string _minigame, string _perkID, AbstractPerkEffect _effect);
    }

    public interface IPerkInfoProvider
    {
        Perk GetItem(string _id);
        IList<Perk> AllItems { get; }
    }

    public interface IPerkInfoStorage : ICollectionByID<string, Perk>
    {
    }

    public interface IPerkStateProvider
    {
        int GetOwnedPerkRank(string _perkID);
        bool HasPerk(string _perkID);
    }

    public interface IPerkStateStorage
    {
    }

    public interface IPerkInventoryMaxSlotsProvider
    {
        int MaxSlots { get; }
    }

    public interface IPerkInventorySlotProvider : IPerkInventoryCurrentSlotProvider, IPerkInventoryMaxSlotsProvider
    {
    }

    public interface IReadOnlyPerkInventory
    {
        IList<string> ActivePerks { get; }
        int FreeSlots { get; }
        bool HasPerk(string _perkID);
    }

    public interface IInGameScoreEffect
    {
    }

    public interface ITimeExtensionEffect
    {
        TimeSpan TimeBonus { get; }
    }
}
