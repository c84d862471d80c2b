/*
 * Runs the MatchingEnds mini-game on top of MiniGame. At initialization it builds a parameter
 * manager from the MatchingEnds_ config values, and on each level reset it gives that manager the
 * level and insane round to get the level's parameters and difficulty. Answers go out as
 * AnimateAnswer events, and AnswerAnimated then picks the correct or wrong handler. m_paramManager
 * is only created in SetupLevel, so DoInitializeGame must run before ResetLevelParams.
 */
using System;
using System.Collections.Generic;
using ZENLALIA.Model.Events;

public class MatchingEndsGame : MiniGame
{
    private MatchingEndsParametersManager   m_paramManager;
    Dictionary<int, List<string>>           availableWords;
    MatchingEndsLevelParams                 levelParameters;
    /// <summary>
    /// Starts true, so only the first ResetLevelParams call passes FirstTime = true to the manager;
    /// every later call passes false.
    /// </summary>
    private bool                            m_firstTime = true;
    /// <summary>
    /// Indices still waiting for a correct animation; the round counts as correct once this list is
    /// empty.
    /// </summary>
    List<int>                               correctIndices = new List<int>();
    
    public MatchingEndsGame(ZENLALIA.IDifficultyConfig _difficultyConfig, ZENLALIA.PlaySessionMode _sessionMode, ZENLALIA.IGameCoreVarProvider _varProvider, ZENLALIA.InsaneActivationPolicyType _insanePolicy) : base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
    {
    }

    public override string GameID
    {
        get { return "MatchingEnds"; }
    }

    protected override void DoInitializeGame()
    {
        SetupLevel();
    }
    
    //level params to use are assigned here 
    protected override void ResetLevelParams()
    {
        levelState = GameplayState.KeepPlaying;
        m_paramManager.FirstTime = m_firstTime;
        if (m_firstTime) m_firstTime = false;
        m_paramManager.Level = GetStats().Level;
        m_paramManager.InsaneRound = GetStats().InsaneRound;
        m_paramManager.UpdatePolicy();
        // The as cast gives null for any other result type, and the next line would then throw on
        // levelParameters.difficulty.
        levelParameters = m_paramManager.Execute() as MatchingEndsLevelParams;
        scoreDifficultyParams.levelDifficulty = levelParameters.difficulty;
        calculateDifficulty();
    }

    protected override LevelParams GetCurrentLevelParamsCustom()
    {
        return levelParameters;
    }

    public override int MultipleChoiceFactor
    {
        get
        {
            return 2;
        }
    }

    public override void calculateDifficulty()
    {
        checkAdjustDifficultyForInsaneRound();
    }

    // load relevant game parameters here
    private void SetupLevel()
    {
        m_paramManager = new MatchingEndsParametersManager();

        m_paramManager.SetParam<int>("max_progress", Vars.i.GetInt("MatchingEnds_max_progress"));
        m_paramManager.SetParam<int>("nback_offset", Vars.i.GetInt("MatchingEnds_nback_offset"));

        m_paramManager.SetParam<Range>("min_lengths_range", Vars.i.GetRange("MatchingEnds_min_lengths_range"));
        m_paramManager.SetParam<Range>("max_lengths_range", Vars.i.GetRange("MatchingEnds_max_lengths_range"));

        m_paramManager.SetParam<int>("lowercase_min_level", Vars.i.GetInt("MatchingEnds_lowercase_min_level"));

        m_paramManager.SetParam<Range>("lowercase_odds_range", Vars.i.GetRange("MatchingEnds_lowercase_odds_range"));

        m_paramManager.SetParam<Range>("difficulty_factor_length", Vars.i.GetRange("MatchingEnds_difficulty_factor_length"));
        m_paramManager.SetParam<float>("difficulty_factor_letter_case", Vars.i.GetFloat("MatchingEnds_difficulty_factor_letter_case"));

        // Called after all SetParam calls, so it sees the loaded values.
        m_paramManager.CalculateLengths();
    }

    public void AnswerSelected(bool _correct)
    {
        // Sends the outcome with a fixed index of 0.
        DispatchEvent(new AnimateAnswer(0, _correct, true));
    }

	// when all matches have been animated, we can decide if answer was correct or not
	public void AnswerAnimated(int index, bool correct) {
		if(correct) {
            // Removing an index that is not in the list does nothing, but the count check still
            // runs, so with an empty list the first correct callback finishes the round.
            correctIndices.Remove(index);
			if(correctIndices.Count == 0) {
				ManageCorrect();
			}
		}
		else {
			// One wrong animation loses the level at once, whatever indices remain.
			ManageWrong();
		}
	}

	void ManageCorrect() {
		levelState = GameplayState.KeepPlaying;
		ManageCorrectTouch();
	}
	
	void ManageWrong() {	
		levelState = GameplayState.Lost;
		ManageWrongTouch();
	}
	
}
