using System.Collections.Generic;
using Brimenex.State;
using ValleRia.Utils;
using ZENLALIA;

/// <summary>
/// The result of one minigame as MiniGame reports it, filled in later with the resources it earned
/// and the player's level and skill rank before and after.
/// </summary>
public class GameResultInfo
{
	public readonly PlaySessionMode mode;
	public readonly IDifficultyConfig difficultyConfig;

	public string gameId;
	public int score;
	public int bonus;
	public int correctAnswers;
	public int wrongAnswers;
	public float duration;
	public bool flawless;
	public float starProgress;
	public int starsComplete;
	public float starProgressInternal;
	public bool insaneRound;
	public int longestStreak;
	public int insaneRoundLevel;
	public float reactionFactor;

	/// <summary>
	/// The games played in the session this result closes (empty for a single game).
	/// </summary>
	public List<string> sessionGamesIds = new List<string>();

	/// <summary>
	/// The resources this game changed, and the player's resources after it.
	/// </summary>
	public readonly IResourceCollection diffState = new BasicState();
	public readonly IResourceCollection selectedState = new BasicState();

	private Pair<int, int> m_levelDevelopment;
	private Pair<SkillRank, SkillRank> m_skillRankDevelopment;

	public GameResultInfo(PlaySessionMode _mode, IDifficultyConfig _difficultyConfig)
	{
		mode = _mode;
		difficultyConfig = _difficultyConfig;
	}

	public int totalScore
	{
		get { return score + bonus; }
	}

	/// <summary>
	/// Share of right answers, 0 to 1 (0 when nothing was answered).
	/// </summary>
	public float Accuracy
	{
		get
		{
			int total = correctAnswers + wrongAnswers;
			return total == 0 ? 0f : (float)correctAnswers / total;
		}
	}

	public bool IsCompositeSession
	{
		get { return mode != PlaySessionMode.QuickGame; }
	}

	public void SetLevelDevelopment(int _before, int _after)
	{
		m_levelDevelopment = new Pair<int, int>(_before, _after);
	}

	public void SetSkillRankDevelopment(SkillRank _before, SkillRank _after)
	{
		m_skillRankDevelopment = new Pair<SkillRank, SkillRank>(_before, _after);
	}

	/// <summary>
	/// Player level before and after the game (both 0 until set).
	/// </summary>
	public Pair<int, int> LevelDevelopment
	{
		get { return m_levelDevelopment ?? new Pair<int, int>(0, 0); }
	}

	public bool HasNewLevel
	{
		get { return m_levelDevelopment != null && m_levelDevelopment.Second > m_levelDevelopment.First; }
	}

	public Pair<SkillRank, SkillRank> SkillRankDevelopment
	{
		get { return m_skillRankDevelopment ?? new Pair<SkillRank, SkillRank>(default(SkillRank), default(SkillRank)); }
	}

	public SkillRank SkillRankBefore
	{
		get { return SkillRankDevelopment.First; }
	}

	public SkillRank SkillRankAfter
	{
		get { return SkillRankDevelopment.Second; }
	}
}
