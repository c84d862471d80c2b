/*
 * Excludes a game that is already in the current list by replacing its accumulated weight with
 * Int32.MinValue rather than adding to it; games not in the list are left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZENLALIA.Content.Personalization
{
    public class UniqueGameHeuristic : IHeuristic
    {
        public UniqueGameHeuristic()
        {}

        public void Execute(ref int _currentWeight, MiniGameCurrentInfo _info, IEnumerable<string> _currentList)
        {
            bool containsGame = _currentList.ToList().Contains(_info.GameID);
            if (containsGame)
            {
                _currentWeight = Int32.MinValue;
            }
        }
    }
}
