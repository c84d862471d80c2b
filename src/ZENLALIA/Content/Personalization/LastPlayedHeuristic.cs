using System.Collections.Generic;

namespace ZENLALIA.Content.Personalization
{
    public class LastPlayedHeuristic : AbstractHeuristic
    {
        public LastPlayedHeuristic(IWeightConfigProvider _weightConfigProvider)
            : base(_weightConfigProvider)
        {}

        public override void Execute(ref int _currentWeight, MiniGameCurrentInfo _info, IEnumerable<string> _currentList)
        {
            // An offset of N means the game was last played N sessions ago, so N indexes the
            // weight list shifted by one. With weights {-40, 15, 30, 55, 75}, an offset of 1 adds
            // -40.
            IList<int> lastPlayedOffsetWeights = WeightConfigProvider.LastPlayedOffsetWeights;
            int offset = _info.MinigameLastPlayedSessionCount;
            string gameId = _info.GameID;

            // Zero means the game is already in the session being built, so no recency weight is
            // added.
            if (offset == 0)
            {
                return;
            }

            // int.MaxValue is used by Daily boost to signify that the game wasn't played in the recent sessions
            if (offset == int.MaxValue)
            {
                offset = lastPlayedOffsetWeights.Count;
            }

            // Offsets beyond the list length are clamped to the last weight. An offset of 9 with
            // five weights adds 75.
            int weight = offset - 1;
            // Make sure there's nothing wrong with the wheight values and the offset is still in the correct range
            if (weight >= lastPlayedOffsetWeights.Count)
            {
                weight = lastPlayedOffsetWeights.Count - 1;
            }

            _currentWeight += lastPlayedOffsetWeights[weight];
        }
    }
}
