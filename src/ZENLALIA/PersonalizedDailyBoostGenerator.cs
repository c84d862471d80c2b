/*
 * Picks daily boost games one at a time: every minigame is scored with a fixed set of heuristics
 * and the highest score wins. Each pass recomputes the scores against the games already chosen. It
 * then tells the chosen game's info object that it was included, so later passes score against
 * updated state. The random heuristic draws from a Random seeded by the device id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA.Content.Personalization;
using ValleRia.Collections;
using ValleRia.Logging;

namespace ZENLALIA
{
    public class PersonalizedDailyBoostGenerator : AbstractDailyBoostGenerator
    {
        private readonly IWeightConfigProvider m_weightProvider;
        private readonly IMinigameCurrentInfoFactory m_infoFactory;

        public PersonalizedDailyBoostGenerator(IWeightConfigProvider _weightProvider, IMinigameCurrentInfoFactory _infoFactory)
        {
            m_weightProvider = _weightProvider;
            m_infoFactory = _infoFactory;
        }

        public override IList<string> GetSessionGames(int _total)
        {
            IEnumerable<MiniGameCurrentInfo> allInfo = m_infoFactory.AllMinigameInfo;
            var result = new List<string>();
            
            Logger.Debug("<b><color=#11ff11>---- Creating personalized Daily Boost ----</color></b>");
            // Each of the _total passes adds one game. An empty info set makes First() throw
            // InvalidOperationException.
            for (int i = 0; i < _total; i++)
            {
                var weights = CalculateAllWeights(allInfo, result).ToList(); // ToList() to enable sorting!
                // Sorts by weight, highest first. List.Sort is not stable, so this code does not
                // fix which of two equally weighted games comes first.
                weights.Sort((first, second) => second.Value.CompareTo(first.Value));
                Logger.Debug("<b>Weights for pass <color=#ffffff>No." + (i+1) + " </color></b>: ");
                Logger.Debug(weights.Dump());
                
                string mostFavoredGameID = weights.First().Key;
                result.Add(mostFavoredGameID);

                // The ID came from allInfo, so this lookup finds the first info that carries it.
                MiniGameCurrentInfo mostFavoredGameInfo = GetInfoForMinigame(allInfo, mostFavoredGameID);
                mostFavoredGameInfo.HandleMinigameJustIncludedInCurrentSession();
                
                Logger.Debug("Added <b><color=#ffffff>" + mostFavoredGameID + "</color></b> to session <color=#dddddd>" + result.Dump() + "</color>");
            }
            
            return result;
        }

        private MiniGameCurrentInfo GetInfoForMinigame(IEnumerable<MiniGameCurrentInfo> _allInfo, String _gameID)
        {
            foreach (var info in _allInfo)
            {
                if (info.GameID == _gameID)
                    return info;
            }
            
            return null;
        }

        private IDictionary<string, int> CalculateAllWeights(IEnumerable<MiniGameCurrentInfo> _allInfo, IEnumerable<string> _currentList)
        {
            IDictionary<string, int> result = new Dictionary<string, int>();
            IEnumerable<IHeuristic> allHeuristics = GetAllHeuristics();
            
            foreach (MiniGameCurrentInfo info in _allInfo)
            {
                int overallWeight = 0;
                
                foreach (IHeuristic heuristic in allHeuristics)
                {
                    // Heuristics run in list order, and each one adjusts the shared running total
                    // through ref; the final total is the game's weight. If two infos share a
                    // GameID, the later weight overwrites the earlier one.
                    heuristic.Execute(ref overallWeight, info, _currentList);
                }

                result[info.GameID] = overallWeight;
            }
            
            return result;
        }

        private IEnumerable<IHeuristic> GetAllHeuristics()
        {
            // A fresh Random is built on every call, which means once per pass, so each pass
            // starts the same random sequence.
            System.Random random = GetRandom();
            var heuristics = new List<IHeuristic>()
            {
                new SkillCompetenceHeuristic(m_weightProvider),
                new SatisfactionHeuristic(m_weightProvider),
                
                new LastPlayedHeuristic(m_weightProvider), 
                new RepeatingSkillHeuristic(m_weightProvider), 
                new UniqueGameHeuristic(),
                new RandomOddsHeuristic(m_weightProvider, random, 0.08f)
            };
            return heuristics;
        }

        public override bool IsPersonalized
        {
            get { return true; }
        }

        private System.Random GetRandom()
        {
            // The seed is the sum of the id's char codes, so "AB" gives 65 + 66 = 131. Ids with
            // the same letters in any order share a seed.
            string deviceID = ZENLALIALumHelper.Instance.DeviceInfoProvider.DeviceId;
            int seed = 0;
            foreach (char letter in deviceID)
            {
                seed += letter;
            }

            return new System.Random(seed);
        }
    }
}
