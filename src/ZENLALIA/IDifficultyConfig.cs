/*
 * Difficulty settings: whether play is timed, the starting insanity level and skill rank, plus
 * inherited level ranges.
 */
using UnityEngine;

namespace ZENLALIA 
{
	public interface IDifficultyConfig : IMinigameLevelRangeProvider 
	{
		bool IsTimed();
		InsanityLevel InitialInsanityLevel { get; }
		SkillRank DifficultySkillRank { get; }
	}
}
