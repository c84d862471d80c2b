/*
 * Builds a daily boost session by drawing _total skills at random and then one available minigame
 * for each skill. Both draws use the System.Random registered as the "start_of_day" service. The
 * generator reports IsPersonalized as false.
 */
using System;
using System.Collections.Generic;
using ValleRia.Collections;

namespace ZENLALIA
{
    public class GlobalDeterministicDailyBoostGenerator : AbstractDailyBoostGenerator
    {
        public GlobalDeterministicDailyBoostGenerator()
        {

        }

        public override IList<string> GetSessionGames(int _total)
        {
            return GetTodaysGames(_total);
        }
        
        public IList<string> GetTodaysGames(int _total)
        {
            return GetGamesForYearDay(_total, DateTime.UtcNow.DayOfYear);
        }

        public IList<string> GetGamesForYearDay(int _total, int _dayOfYear)
        {
            DateTime utc = DateTime.UtcNow;
            DateTime day = new DateTime(utc.Year, 1, 1).AddDays(_dayOfYear - 1);
            
            // The same Random instance serves the skill draw and every game draw, so the order of
            // the draws shapes the result.
            var random = ValleRia.Application.ServicesByID.GetService<System.Random>("start_of_day");

            var list = new List<string>();
            var skills = MinigameInfo.AllSkills.GetRandom(_total, random);
            foreach (var skill in skills)
            {
                IEnumerable<string> minigames = MinigameInfo.GetMinigamesBySkill(skill); 
                // If filtering leaves a skill with no games, nothing is added for that skill and
                // the list ends up shorter than _total.
                minigames = FilterAvailableMinigames(minigames);
                
                var randomGames = minigames.GetRandom(1, random);
                foreach (string game in randomGames)
                {
                    list.Add(game);
                    break; // Only add first one
                }
            }
            
            return list;
        }

        public override bool IsPersonalized
        {
            get { return false; }
        }
    }
}
