/*
 * Builds the per-minigame info list from play metrics. For each available minigame it computes a
 * desire ratio, which is its times played divided by the most-played count. It also looks up the
 * skill index of the game's primary skill category and finds how many recorded Daily Boost
 * sessions back the game last appeared. Every read of AllMinigameInfo repeats all these provider
 * queries and returns a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Core;
using UnityEngine;

namespace ZENLALIA.Content.Personalization
{
    public class LumBasedMinigameCurrentInfoFactory : AbstractMinigameCurrentInfoFactory
    {
        public LumBasedMinigameCurrentInfoFactory(IHistoricalMetricsProvider _metricsProvider, IProgressStatsProvider _progressStatsProvider)
            : base(_metricsProvider, _progressStatsProvider)
        {}
        
        private IList<string> AvailableMinigames
        {
            get
            {
                return ZENLALIALumHelper.Instance.FilterAvailableMinigamesToPlay(MiniGameTypes.AllMiniGames);
            }
        }

        /// <summary>
        /// Example: counts {A:10, B:5, C:0} give a max of 10 and ratios 1.0, 0.5 and 0. When every
        /// count is 0 the max is forced to 1, so all ratios become 0 instead of NaN. This needs at
        /// least one available minigame, because Max on an empty sequence throws.
        /// </summary>
        private IDictionary<string, float> GetMinigameDesireRatios()
        {
            Dictionary<string, int> minigameTimesPlayed = new Dictionary<string, int>();
            foreach(string mnigame in AvailableMinigames)
            {
                int totalTimesPlayed = MetricsProvider.GetTimesPlayedMinigame(mnigame);
                minigameTimesPlayed.Add(mnigame, totalTimesPlayed);
            }

            float maxValue = Convert.ToSingle(minigameTimesPlayed.Values.Max());

            if(maxValue == 0f)
            {
                maxValue = 1f;
            }

            Dictionary<string, float> minigameDesireRatios = new Dictionary<string, float>();
            // This second read of AvailableMinigames must yield the same games as the first,
            // because each game is used as a key into the counts dictionary.
            foreach(string mnigame in AvailableMinigames)
            {
                float value = minigameTimesPlayed[mnigame]/maxValue;
                minigameDesireRatios.Add(mnigame, value);
            }

            return minigameDesireRatios;
        }

        /// <summary>
        /// Walks the sessions from the last entry backwards: the last entry gives offset 1, the one
        /// before it 2. Example: three sessions with the game only at index 1 give 3 - 1 = 2. A
        /// game found in none of them gets int.MaxValue, which LastPlayedHeuristic maps to its
        /// final weight.
        /// </summary>
        private int GetLastPlayedOffset(string _minigame)
        {
            var lastPlayedSessions = MetricsProvider.MostRecentDailyBoostSessions.ToList();
            int sessionOffset = int.MaxValue;
            
            for(int i = lastPlayedSessions.Count-1; i >= 0; i--)
            {
                IEnumerable<string> currentSession = lastPlayedSessions[i];
                if (currentSession.Contains(_minigame))
                {
                    sessionOffset = lastPlayedSessions.Count - i;
                    break;
                }
            }

            return sessionOffset;
        }

        public override IEnumerable<MiniGameCurrentInfo> AllMinigameInfo
        {
            get
            {
                var list = new List<MiniGameCurrentInfo>();
                var minigameDesireRatios = GetMinigameDesireRatios();
                foreach(var minigameDesireRatioPair in minigameDesireRatios)
                {
                    string minigameId = minigameDesireRatioPair.Key;
                    float minigameDesireRatio = minigameDesireRatioPair.Value;
                    list.Add( new MiniGameCurrentInfo(minigameId, ProgressStatsProvider.GetCategorySkillIndex(MinigameInfo.GetPrimarySkill(minigameId)), minigameDesireRatio, GetLastPlayedOffset(minigameId)));
                }
                
                return list;
            }
        }
    }
}
