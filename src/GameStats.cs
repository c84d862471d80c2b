/*
 * Tracks one player's running state in a minigame: score, a clamped difficulty level, win and loss
 * history, star progress, reaction factors and insane-round status. Results come in through
 * HandleLevelWon and HandleLevelLost, which forward to OutcomeHistory and StarState, and most
 * read-only properties pass those objects' values through. After each win, an insane activation
 * policy decides whether to switch insane mode on, and switching it on dispatches an
 * InsaneReachedEvent. That policy is built by a factory that is handed this object. Reset returns
 * everything to the starting state and also ends construction.
 */
using System.Collections.Generic;
using ValleRia.Events;
using System.Linq;
using ZENLALIA;

public class GameStats : EventDispatcher, IImmutableGameStats
{
	private string m_gameID;
	public string GameID { get { return m_gameID; } }

	private int m_level = 0;
	public int Level { get { return m_level; } }

	private int m_score = 0;
	public int Score { get { return m_score; } }

	public int CorrectAnswers { get { return m_history.TotalWon; } }
	public int WrongAnswers { get { return m_history.TotalLost; } }
	public int TotalAnswers { get { return m_history.TotalLevelsPlayed; } }
	public OutcomeHistory.Result LastAnswer { get { return m_history.LastResult; } }

	public bool Flawless 
	{
		get 
		{ 
			// Needs at least the minimum of complete stars and no wrong answer at all.
			return m_starState.StarsComplete >= m_minStarsForFlawless && WrongAnswers == 0;
		}
	}
	
	private bool m_insaneRound = false;
	public bool InsaneRound{ get { return m_insaneRound; } }

	private int m_insaneRoundsWon = 0;
	public int InsaneRoundsWon { get { return m_insaneRoundsWon; } }

	/// <summary>
	/// Counts the insane round in progress together with those already won. After two insane wins
	/// it returns 3, and outside insane mode it returns 0.
	/// </summary>
	public int InsaneRoundsReached
	{
		get 
		{
			if(InsaneRound)
			{
				return m_insaneRoundsWon + 1;
			}
			
			return 0;
		}
	}

	public float StarProgress { get { return m_starState.StarProgress; } }
	public float StarProgressOrBestCompleteStars { get { return m_starState.StarProgressOrBestCompleteStars; } }
	public int StarsComplete { get { return m_starState.StarsComplete; } }
	public float StarProgressInternal { get { return m_starState.StarProgressInternal; } }
	public int MaxStars { get { return m_starState.MaxStars; } }
	public bool HasCompletedAllStars
	{ 
		get
		{
			return m_starState.StarsComplete == m_starState.MaxStars;
		}
	}

	public int CurrentStreak { get { return m_history.CurrentStreak; } }

	public int LongestPositiveStreak { get { return m_history.LongestPositiveStreak; } }

	public IList<OutcomeHistory.Result> Results { get { return m_history.Results; } }

	private OutcomeHistory m_history;
	private IList<float> m_reactionFactors;
	private StarState m_starState;
	private int m_minStarsForFlawless;
	
	private IMinigameLevelRangeProvider m_startingLevelProvider;
	/// <summary>
	/// Returns 0 for an empty list, because Enumerable.Average throws on an empty sequence.
	/// </summary>
	public float AverageReactionFactor { 
		get 
		{
			if (this.m_reactionFactors.Count == 0) 
			{
				return 0;
			}

			return this.m_reactionFactors.Average(a => a);
		}
	}

	public float LastReactionFactor 
	{
		get 
		{
			if(this.m_reactionFactors.Count == 0)
			{
				return 0;
			}

			return this.m_reactionFactors[m_reactionFactors.Count - 1];
		}
	}

	private IInsaneActivationPolicy m_insaneActivationPolicy; 

	public GameStats( string _gameID, IMinigameLevelRangeProvider _levelProvider, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicyType)
		: base()
	{
		m_gameID = _gameID;
		m_startingLevelProvider = _levelProvider;

		m_minStarsForFlawless = _varProvider.MinStarsForFlawless;

		SetInsaneActivationPolicy(_insanePolicyType);

		this.m_history = new OutcomeHistory();
		this.m_starState = new StarState(_varProvider.StarBonuses, _varProvider.MaxStarsInternal, _varProvider.TotalCorrectAnswersInternal);

		this.m_reactionFactors = new List<float>();

		// Reset must come last: it works on the history, star state and reaction list created
		// above, and it reads the starting level from the provider.
		Reset ();
	}

	public void SetInsaneActivationPolicy(InsaneActivationPolicyType _type)
	{
		m_insaneActivationPolicy = new InsaneActivationPolicyFactory(this).CreatePolicy(_type);
	}

	/// <summary>
	/// Adds the delta and floors the total at zero, so a score of 5 with -8 becomes 0, not -3. The
	/// new score is returned.
	/// </summary>
	public int UpdateScore(int _extraScore)
	{
		m_score += _extraScore;

		if (m_score < 0) 
		{
			m_score = 0;
		}

		return Score;
	}

	public void AddReactionFactor(float _factor)
	{
		this.m_reactionFactors.Add (_factor);
	}

	/// <summary>
	/// The insane win counter is raised before the policy check, so the win that first turns insane
	/// mode on is not counted as an insane win.
	/// </summary>
	public void HandleLevelWon()
	{
		this.m_history.HandleLevelWon();
		this.m_starState.HandleLevelWon();

		if(InsaneRound)
		{
			m_insaneRoundsWon++;
		}

		CheckEnableInsaneRound();
	}

	public void HandleLevelLost()
	{
		this.m_history.HandleLevelLost();
		this.m_starState.HandleLevelLost();
	}

	public void Reset()
	{
		this.m_score = 0; 
		this.SetLevel(m_startingLevelProvider.StartingDifficultyLevel);
		this.m_insaneRound = false;
		this.m_insaneRoundsWon = 0;
		this.m_history.Reset();
		this.m_starState.Reset();
		this.m_reactionFactors.Clear();
	}

	public int IncreaseLevel()
	{
		this.SetLevel(this.Level + 1);
		return this.Level;
	}

	public int DecreaseLevel()
	{
		this.SetLevel(this.Level - 1);
		return this.Level;
	}

	/// <summary>
	/// Clamps to the provider's range, checking the maximum first. With a starting level of 1 and a
	/// maximum of 10, 12 becomes 10 and 0 becomes 1.
	/// </summary>
	private int SetLevel(int _level)
	{
		m_level = _level;
		
		if(m_level > m_startingLevelProvider.MaxDifficultyLevel) 
		{
			m_level = m_startingLevelProvider.MaxDifficultyLevel;	
		}
		else if (m_level < m_startingLevelProvider.StartingDifficultyLevel) 
		{
			m_level = m_startingLevelProvider.StartingDifficultyLevel;
		}
		else if (m_level < 0) 
		{
			m_level = 0;	
		}

		return Level;
	}

	private void CheckEnableInsaneRound()
	{
		// Once insane mode is on, the policy is not asked again, so the event is dispatched at
		// most once until Reset clears the flag.
		if(m_insaneRound)
		{
			return;
		}

		if(m_insaneActivationPolicy.ShouldGoToInsaneMode())
		{
			m_insaneRound = true;
			DispatchEvent(new InsaneReachedEvent());
		}
	}
}
