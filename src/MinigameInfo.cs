/*
 * Static lookups of a minigame's display name, theme, skills, translated skill names and skill
 * colours, drawn from the Vars configuration, the store helper and TextManager. Only skill lists
 * are cached, so later config changes to them are not seen.
 */
using System.Collections.Generic;
using System.Linq;
using ZENLALIA.Store;

public static class MinigameInfo
{
	private static IDictionary<string, IList<string>> m_cachedSkillsPerGame;

	static MinigameInfo()
	{
		m_cachedSkillsPerGame = new Dictionary<string, IList<string>>();
	}

	public static string GetName(string _minigame)
	{
		return StoreUtils.GetProductName (_minigame);
	}

	public static string GetTheme(string _minigame)
	{
		return Vars.i.GetString (_minigame + "_theme");
	}

	public static IList<string> GetSkills(string _minigame)
	{
		IList<string> skills;
		string key = _minigame + "_skill";

		// Caches under the full config key on the first request. Later calls return the same list
		// instance, so a caller's edits to it change the cache.
		if (!m_cachedSkillsPerGame.TryGetValue (key, out skills)) 
		{
			skills = Vars.i.GetStringArray (key).ToList();
			m_cachedSkillsPerGame.Add(key, skills);
		}

		return skills;
	}

	public static string GetPrimarySkill(string _minigame)
	{
		// Returns null when the game has no skills, since FirstOrDefault returns the default for
		// an empty list.
		return GetSkills(_minigame).FirstOrDefault();
	}

	public static string GetPrimarySkillPretty(string _minigame)
	{
		return GetSkillPretty(GetPrimarySkill(_minigame));
	}

	public static string GetSkillsPretty(string _minigame)
	{
		var prettySkills = new List<string>();

		foreach (string skill in GetSkills(_minigame)) 
		{
			prettySkills.Add(TextManager.Translate("skill_" + skill));
		}

		// Two skills give their translations joined by " & ", and no skills give an empty string.
		return string.Join(" & ", prettySkills.ToArray());
	}

	public static string GetSkillPretty(string _skill)
	{
		return TextManager.Translate ("skill_" + _skill);
	}

	public static IList<string> GetMinigamesBySkill(string _skill)
	{
		// Visits every game in MiniGameTypes.AllMiniGames and fills the skill cache for each one
		// along the way.
		return new List<string> (MiniGameTypes.AllMiniGames.Where(minigame => GetSkills(minigame).Contains(_skill)));
	}

	public static IList<string> AllSkills
	{
		get 
		{
			return Vars.i.GetStringArray("all_skills").ToList();
		}
	}

	public static string GetSkillColor(string _skill)
	{
		string key = "skill_color_" + _skill;
		return Vars.i.GetString(key);
		
	}
}
