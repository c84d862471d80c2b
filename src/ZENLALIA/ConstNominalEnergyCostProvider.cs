/*
 * Gives a fixed nominal energy cost per session mode. DailyBoost is free and QuickGame costs one.
 * CustomWorkout costs one per game only when more than one game is chosen, so three games cost 3
 * and a single game costs 0. Any other mode costs 0.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
    public class ConstNominalEnergyCostProvider : INominalEnergyCostProvider
    {
        public ConstNominalEnergyCostProvider()
        {
        }

        public int GetEneryCostForSession(PlaySessionMode _mode, IList<string> _games)
        {
            switch (_mode)
            {
                case PlaySessionMode.DailyBoost:
                    return 0;

                case PlaySessionMode.QuickGame:
                    return 1;

                case PlaySessionMode.CustomWorkout:
                    if (_games.Count > 1)
                    {
                        return _games.Count;
                    }
                    return 0;
            }
            return 0;
        }
    }
}
