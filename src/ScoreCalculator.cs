/*
 * Turns a finished level's outcome and reaction time into an integer score. Both public entry
 * points derive per-level normal and perfect reaction times from configuration ranges keyed by the
 * game ID and the level difficulty. They then clamp the player's time so it is never faster than
 * perfect. A win scales a difficulty-based base score by a speed bonus, and a loss gives a reduced
 * negative penalty or zero. The result is multiplied by a skill-rank factor and a timed or untimed
 * factor, handed with the speed bonus factor to the perk effect service, and floored.
 */
using System;
using System.Globalization;
using Brimenex.Core;
using ValleRia.Logging;
using ValleRia.Application;
using ValleRia.Utils;
using ZENLALIA;
using ZENLALIA.Events;
using ZENLALIA.Content;
using ZENLALIA.Perks;

public class ScoreCalculator
{
    /// <summary>
    /// Prefix for the per-game configuration keys read through Vars, such as the reaction ranges,
    /// the level difficulty range and the insane time factor.
    /// </summary>
    string m_gameID;
    IDifficultyConfig m_difficultyConfig;
    IGameCoreVarProvider m_varProvider;

    public ScoreCalculator( string _gameID, IDifficultyConfig _difficultyConfig, IGameCoreVarProvider _provider )
    {
        m_gameID = _gameID;
        m_difficultyConfig = _difficultyConfig;
        m_varProvider = _provider;
    }

    /// <summary>
    /// The steps run in a fixed order: reaction times, then the base win or lose score, then the
    /// rank multiplier, then the time-mode multiplier, and last the perk adjustment. Math.Floor
    /// rounds toward negative infinity, so a losing score of -140.5 becomes -141, not -140.
    /// </summary>
    public int CalculateLevelScore( LevelResult _result, TimeSpan _levelReaction, ScoreCalcParams _difficulty, 
                                   int _multipleChoiceFactor, IImmutableGameStats _stats )
    {
        IPair<float, float> reactions = GetLevelReactions(_difficulty, _stats);
        float normalReaction = reactions.First;
        float perfectReaction = reactions.Second;
        float playerReactionTime = NormalizePlayerReactionTime( _levelReaction, perfectReaction );
        float reactionFactor = CalculateReactionFactor(playerReactionTime, normalReaction, perfectReaction);

        Logger.Warning("      ________ playerReactionTime=" + playerReactionTime);

        float finalScore;
        if( _result == LevelResult.Won )
        {
            finalScore = GetWinScore( _difficulty, playerReactionTime, reactionFactor );
        }
        else
        {
            finalScore = GetLoseScore( _difficulty, _multipleChoiceFactor, _stats );
        }

        UpdateScoreForSkillRank( ref finalScore );
        UpdateScoreForTimeMode(ref finalScore);

        // Recomputed here so the perk service gets the bonus factor on losses as well as wins,
        // even though only GetWinScore folds it into the score itself.
        float speedBonusFactor = GetSpeedBonusFactor( _difficulty, reactionFactor );

        EffectExecutor.UpdateLevelScore(_stats, speedBonusFactor, ref finalScore);

        return (int)Math.Floor((double)finalScore);
    }

    public float CalculateReactionFactor( TimeSpan _levelReaction, ScoreCalcParams _difficulty, int _multipleChoiceFactor, IImmutableGameStats _stats )
    {
        // Repeats the reaction part of CalculateLevelScore and stops at the factor, so both paths
        // give the same factor for the same inputs.
        IPair<float, float> reactions = GetLevelReactions(_difficulty, _stats);
        float normalReaction = reactions.First;
        float perfectReaction = reactions.Second;
        float playerReactionTime = NormalizePlayerReactionTime(_levelReaction, perfectReaction);
        return CalculateReactionFactor(playerReactionTime, normalReaction, perfectReaction);
    }

    float CalculateDifficultyFactor(ScoreCalcParams _difficulty, IImmutableGameStats _stats)
    {
        float difficultyFactor = _difficulty.levelDifficulty;

        if (_stats.InsaneRound == true)
        {
            // Insane levels have always the maximum level difficulty
            // (Thus, maximum reaction time and minimum score)
            difficultyFactor = LevelDiffRange.max;
        }

        return difficultyFactor;
    }

    float NormalizePlayerReactionTime( TimeSpan _reactionTime, float _perfectReaction )
    {

        float playerReactionTime = (float)_reactionTime.TotalSeconds;

        // A time faster than perfect is raised to perfect, so the reaction percentage computed
        // later starts at zero for the best players.
        if( playerReactionTime < _perfectReaction )
        {
            playerReactionTime = _perfectReaction;
        }

        return playerReactionTime;
    }

    IPair<float, float> GetLevelReactions( ScoreCalcParams _difficulty, IImmutableGameStats _stats )
    {
        // The level difficulty range is read on every call, as is each reaction range, so
        // configuration changes take effect on the next score.
        Range levelDiffRange = LevelDiffRange;
        float difficultyFactor = CalculateDifficultyFactor(_difficulty, _stats);

        Range normalReactionRange = Vars.i.GetRange( m_gameID + "_normal_reaction" );
        Range perfectReactionRange = Vars.i.GetRange( m_gameID + "_perfect_reaction" );

        // Both reaction times are taken from their own configured ranges, with the level
        // difficulty bounds and the factor passed to InterpolateRange. An insane round uses the
        // top of the difficulty range.
        float normalReaction = normalReactionRange.InterpolateRange( levelDiffRange.min, levelDiffRange.max, difficultyFactor );
        float perfectReaction = perfectReactionRange.InterpolateRange( levelDiffRange.min, levelDiffRange.max, difficultyFactor );

        Logger.Debug(" normalRange: " + normalReactionRange.min + "-" + normalReactionRange.max
            + " perfectRange: " + perfectReactionRange.min + "-" + perfectReactionRange.max
            + " ---> normalForLevel=" + normalReaction + ", perfectForLevel=" + perfectReaction);

        // If this is an Insane level, get the time penalty multiplier and apply it to
        // increase the reaction times
        if (_stats.InsaneRound == true)
        {
            // Applied after interpolation and to both times, so the normal-to-perfect ratio stays
            // the same while the window widens.
            float insaneLevelTimeFactor = Vars.i.GetFloat(m_gameID + "_insane_level_time_factor");
            normalReaction *= insaneLevelTimeFactor;
            perfectReaction *= insaneLevelTimeFactor;
        }

        return new Pair<float, float>( normalReaction, perfectReaction );
    }

    float CalculateReactionFactor( float _playerReactionTime, float _normalReaction, float _perfectReaction )
    {
        float maxDistanceFromBest = Vars.i.GetFloat( "minigame_speed_algo_max_distance_from_best" );
        // Normal must differ from perfect and perfect must be nonzero. Example: with normal 4s,
        // perfect 2s and a player time of 3s, the percentage is 0.5. If the configured max
        // distance is 0.5, maxBestPercentage is 0.5 * (4 / 2) = 1.0.
        float reactionPercentage = (_playerReactionTime - _perfectReaction) / (_normalReaction - _perfectReaction);
        float maxBestPercentage = maxDistanceFromBest * (_normalReaction / _perfectReaction);

        if (reactionPercentage < 0.0f)
        {
            reactionPercentage = 0.0f;
        }

        // The percentage is capped at maxBestPercentage, so very slow players all land at the end
        // of the interpolation span and get the same factor.
        if (reactionPercentage > maxBestPercentage)
        {
            reactionPercentage = maxBestPercentage;
        }

        // Interpolates from 1.0 to 0.0 over the span maxBestPercentage, using the clamped
        // percentage and SineOut easing. A smaller percentage, meaning a faster reaction, lands
        // nearer the 1.0 end.
        return Interpolation.Interpolate( 1.0f, 0.0f, maxBestPercentage, reactionPercentage, Interpolation.type.SineOut );
    }

    void UpdateScoreForSkillRank( ref float _newScore )
    {
        float score = _newScore;

        float[] DIFFICULTY_FACTORS = Vars.i.GetFloatArray( "score_calc_difficulty_factors" );
        var rank = SkillRankUtils.GetRankValue( m_difficultyConfig.DifficultySkillRank );

        // The rank value indexes the configured array directly, so the array needs an entry for
        // every rank value, or an IndexOutOfRangeException is thrown.
        float difficultyFactor = DIFFICULTY_FACTORS[rank];
        _newScore = _newScore * difficultyFactor;

        ValleRia.Core.SW.Logger.Debug("<color=#000000ff>CalculateScore before skill_rank (" + m_difficultyConfig.DifficultySkillRank + ") " + score + " --> final=" + _newScore + "</color>");
    }
    
    void UpdateScoreForTimeMode(ref float _newScore)
    {
        float score = _newScore;

        string timeMode = m_difficultyConfig.IsTimed() ? "timed" : "untimed";
        // The factor is a runtime environment variable that defaults to "1.0", which leaves the
        // score unchanged. It is parsed with the invariant culture so a decimal point works under
        // any locale. A non-numeric value makes Convert.ToSingle throw.
        float timeModeFactor = Convert.ToSingle(Brimenex.Core.Luminus.Instance.GetRuntimeEnvironmentVar(ZENLALIARuleConsts.GetScoreCalcFactor(timeMode), "1.0"), CultureInfo.InvariantCulture);

        _newScore = _newScore * timeModeFactor;
        
        ValleRia.Core.SW.Logger.Debug("<color=#000000ff>CalculateScore before time_mode (" + timeMode + ") " + score + " --> final=" + _newScore + "</color>");
    }

    Range LevelDiffRange
    {
        get
        {
            return Vars.i.GetRange( m_gameID + "_level_diff" );
        }
    }

    IPerkEffectExecutionHelper EffectExecutor
    {
        get
        {
            return ServicesByType.GetService<IPerkEffectExecutionHelper>();
        }
    }

    private float GetSpeedBonusFactor( ScoreCalcParams _difficulty, float _reactionFactor )
    {
        return _difficulty.speedMultiplier * _reactionFactor;
    }

    private float GetWinScore( ScoreCalcParams _difficulty, float _reaction, float _reactionFactor )
    {
        float scoreWithoutSpeedBonus = GetScoreWithoutSpeedBonus( _difficulty );
        float speedBonusFactor = GetSpeedBonusFactor( _difficulty, _reactionFactor );
        // Example: levelDifficulty 2 and minScore 100 give 200. With speedMultiplier 0.5 and
        // reactionFactor 0.8 the bonus factor is 0.4, so the score becomes 200 * 1.4 = 280.
        float scoreAfterBonus = scoreWithoutSpeedBonus * ( 1.0f + speedBonusFactor );

        ValleRia.Core.SW.Logger.Debug("reaction=" + _reaction + ", levelDifficulty = " + _difficulty.levelDifficulty 
            + ", minScore = " + _difficulty.minScore + ", speedMultiplier = " + _difficulty.speedMultiplier 
            + ", speedBonusFactor = " + speedBonusFactor + ", reactionFactor = [" + _reactionFactor 
            + "], score without Speed Bonus = <b>" + scoreWithoutSpeedBonus + "</b>, ---> score after Speed Bonus = <b><color=#2222eeff>" 
            + scoreAfterBonus + "</color></b>");
        
        return scoreAfterBonus;
    }
    
    private float GetLoseScore( ScoreCalcParams _difficulty, int _multipleChoiceFactor, IImmutableGameStats _stats )
    {
        // The lose path starts from the negated base score, so any nonzero penalty is negative.
        float initialScore = -GetScoreWithoutSpeedBonus( _difficulty );

        float score;

        if( _multipleChoiceFactor > 0 )
        {
            // We know the solution, penalization is low
            float penaltyFactor = _difficulty.speedMultiplier * _difficulty.perfectSpeedFactor * _difficulty.avgPenaltyReactionFactor;
            // Example: a base of 200 gives -200. With a penalty factor of 0.5 * 2 * 0.4 = 0.4 and
            // _multipleChoiceFactor 2, the score is -200 * 1.4 / 2 = -140. A larger factor shrinks
            // the penalty.
            score = initialScore * (1 + penaltyFactor) / _multipleChoiceFactor;
        }
        else
        {
            // Even if we failed, we won't be penalized
            score = 0.0f;
        }

        // Insane levels don't penalize
        if (_stats.InsaneRound == true)
        {
            score = 0.0f;
        }

        return score;
    }
    
    private float GetScoreWithoutSpeedBonus( ScoreCalcParams _difficulty )
    {
        float levelDifficulty = _difficulty.levelDifficulty;
        // The base score is difficulty times minimum score; it ignores speed and is shared by the
        // win and lose paths.
        float result = levelDifficulty * _difficulty.minScore;
        return result;
    }
}
