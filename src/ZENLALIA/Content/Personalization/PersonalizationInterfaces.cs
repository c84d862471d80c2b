using System;
using Brimenex.GameMetrics;

namespace ZENLALIA.Content.Personalization
{
    /// <summary>
    /// Supplies the weights that personalised game picking adds up per minigame; each list is
    /// indexed by a clamped count, so it must hold exactly four entries.
    /// </summary>
    public interface IWeightConfigProvider
    {
        Range CategorySkillIndexRangeWeights { get; }
        
        /// <summary>
        /// Should return a list of 4 integers, representing weights from 0 offset
        /// (which means it was played yesterday) to offset 3 (played 3 or more 
        /// days ago)
        /// </summary>
        System.Collections.Generic.IList<int> LastPlayedOffsetWeights { get; }
        
        Range MiniGameSatisfactionWeights { get; }
        
        /// <summary>
        /// Should return a list with 4 integers, representing weights for times 
        /// an equivalent game has been played (range 0 to 3)
        /// </summary>
        System.Collections.Generic.IList<int> RepeatingSkillWeights { get; }
        
        /// <summary>
        /// Should return a range, inclusive
        /// </summary>
        Range RandomOddsRangeWeights { get; }
    }
    
    /// <summary>
    /// Source of the per-minigame state the heuristics score.
    /// </summary>
    public interface IMinigameCurrentInfoFactory
    {
        System.Collections.Generic.IEnumerable<MiniGameCurrentInfo> AllMinigameInfo { get; }
    }

    /// <summary>
    /// One scoring rule; it adjusts the running weight in place through the ref argument, given the
    /// games already picked for the current list.
    /// </summary>
    public interface IHeuristic
    {
        void Execute(ref int _currentWeight, MiniGameCurrentInfo _info, System.Collections.Generic.IEnumerable<string> _currentList);
    }
}
