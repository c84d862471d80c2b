/*
 * Adjusts a candidate's weight by how many games already in the current list share its primary
 * skill, using the configured repeating-skill table.
 */
using System.Collections.Generic;

namespace ZENLALIA.Content.Personalization
{
    public class RepeatingSkillHeuristic : AbstractHeuristic
    {
        public RepeatingSkillHeuristic(IWeightConfigProvider _weightConfigProvider)
            : base(_weightConfigProvider)
        {}

        /// <summary>
        /// Example: if two listed games share the candidate's skill, repeatingSkillWeights[1] is
        /// added. A count of 0 adds nothing. The table needs at least as many entries as the
        /// largest count reached.
        /// </summary>
        public override void Execute(ref int _currentWeight, MiniGameCurrentInfo _info, IEnumerable<string> _currentList)
        {
            IList<int> repeatingSkillWeights = WeightConfigProvider.RepeatingSkillWeights;
            int currentTotal = GetTotalMinigamesOfSameSkillInSession(_currentList, MinigameInfo.GetPrimarySkill(_info.GameID));
            if (currentTotal > 0)
            {
                _currentWeight += repeatingSkillWeights[currentTotal - 1];
            }
        }

        private int GetTotalMinigamesOfSameSkillInSession(IEnumerable<string> _list, string _targetSkill)
        {
            int total = 0;
            foreach (var miniGameName in _list)
            {
                string currentSkill = MinigameInfo.GetPrimarySkill(miniGameName);
                if (currentSkill == _targetSkill)
                {
                    ++total;
                }
            }
            return total;
        }
    }
}
