/*
 * Builds one round of the color-wheel puzzle from the manager's level settings: a correct color
 * sequence, a list of wrong ones, and a difficulty score. Execute reads the level and original
 * sequence from the manager and rolls random odds to choose at most one transform for the correct
 * answer. It then draws a distinct distortion type for each wrong answer. The amounts it picked go
 * to CalculateDifficulty, which turns each into a factor, through CalculateFactor or a fixed
 * parameter, and combines them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Logger = ValleRia.Logging.Logger;

public class WheelOfColorsParametersPolicy : ParametersPolicy
{
	public WheelOfColorsParametersPolicy( ParametersManager manager ) : base( manager ) {}

	public override LevelParams Execute()
	{
		WheelOfColorsLevelParams levelParams = new WheelOfColorsLevelParams();
		// The manager is cast on each read, so it must be a WheelOfColorsParametersManager or
		// these casts throw InvalidCastException.
		int param_level = ( (WheelOfColorsParametersManager)manager ).Level;
		bool param_insaneRound = ( (WheelOfColorsParametersManager)manager ).InsaneRound;
		ColorSequence param_originalColorSequence = ( (WheelOfColorsParametersManager)manager ).OriginalColorSequence;
        // These locals record what was applied, with 0 or false meaning not applied; they feed
        // both the log and CalculateDifficulty.
        float odds = 0;
        float probe = 0;
		int phaseDiffUnits = 0;
		bool flip = false;
		int diffUnits = 0;
		int extraColorUnits = 0;
		int lessColorUnits = 0;
		bool shuffleSegments = false;

		// Process Correct Params
		if ( param_level >= manager.GetParam<int>( "phase_diff_min_level" ) )
		{
			// In this else-if chain only the first branch in order whose threshold the level meets
			// is tried. If its roll fails, the later transforms are not tried.
			odds = manager.GetInterpolatedByLevel( "phase_diff_odds_range", param_level );

			// Range(0f, 1f) includes both ends and the test is probe <= odds, so odds of 0.3 pass
			// about 30% of the time and odds of 1 or more always pass.
			probe = UnityEngine.Random.Range( 0f, 1f );
			if ( probe <= odds )
			{
				phaseDiffUnits = (int)manager.GetInterpolatedByLevel( "phase_diff_units_range", param_level );
				levelParams.correct = param_originalColorSequence.PhaseDiff( phaseDiffUnits );
			}
		}
		else if ( param_level >= manager.GetParam<int>( "flip_min_level" ) )
		{
			odds = manager.GetInterpolatedByLevel( "flip_odds_range", param_level );

			probe = UnityEngine.Random.Range( 0f, 1f );
			if ( probe <= odds )
			{
				flip = true;
				levelParams.correct = param_originalColorSequence.Flip();
			}
		}
		else if ( param_level >= manager.GetParam<int>( "broken_segments_min_level" ) )
		{
			odds = manager.GetInterpolatedByLevel( "broken_segments_odds_range", param_level );

			probe = UnityEngine.Random.Range( 0f, 1f );
			if ( probe <= odds )
			{
				levelParams.correct = param_originalColorSequence.BreakSegments();
			}
		}

		// This covers both a failed roll and a level below every threshold, and leaves the
		// untransformed sequence as the correct answer.
		if ( levelParams.correct == null )
		{
			levelParams.correct = param_originalColorSequence;
		}

		// Process Wrong Params
		int totalWrongAnswers = (int)manager.GetInterpolatedByLevel( "total_wrong_answers_range", param_level );
		levelParams.wrong = new List<ColorSequence>();
		// The pool always starts with these two types. The checks below can grow it to four.
		List<string> possibleWrongTypes = new List<string>()
		{
			"width_diff_units",
			"extra_color_units"
		};

		if ( param_level >= manager.GetParam<int>( "less_color_units_min_level" ) )
		{
			possibleWrongTypes.Add( "less_color_units" );
		}

		if ( param_level >= manager.GetParam<int>( "shuffle_min_level" ) )
		{
			odds = manager.GetInterpolatedByLevel( "shuffle_odds_range", param_level );

			probe = UnityEngine.Random.Range( 0f, 1f );
			if ( probe <= odds )
			{
				possibleWrongTypes.Add( "shuffle" );
			}
		}

		ColorSequence currentColorSequence = null;
		for( int remainingWrongAnswers = totalWrongAnswers; remainingWrongAnswers > 0; remainingWrongAnswers -- )
		{
			// Each drawn type is removed from the pool, so a type is used at most once per call.
			// That is why diffUnits and the other single locals can hold the one amount that was
			// used.
			int index = UnityEngine.Random.Range( 0, possibleWrongTypes.Count );
			string randomType = possibleWrongTypes[ index ];
			possibleWrongTypes.RemoveAt( index );

			if ( randomType == "width_diff_units" )
			{
				diffUnits = (int)manager.GetInterpolatedByLevel( "width_diff_units_range", param_level );
				currentColorSequence = param_originalColorSequence.DiffWidth( diffUnits );
			}
			else if ( randomType == "extra_color_units" )
			{
				extraColorUnits = (int)manager.GetInterpolatedByLevel( "extra_color_units_range", param_level );
				currentColorSequence = param_originalColorSequence.ExtraColorUnits( extraColorUnits );
			}
            else if( randomType == "less_color_units")
            {
				lessColorUnits = (int)manager.GetInterpolatedByLevel( "less_color_units_range", param_level );
				currentColorSequence = param_originalColorSequence.LessColorUnits( lessColorUnits );
            }
            else
			{
				// Only "shuffle" can reach this branch, because the pool holds no other type.
				shuffleSegments = true;
				currentColorSequence = param_originalColorSequence.ShuffleSegments();
			}

			levelParams.wrong.Add( currentColorSequence );
		}


		string infoString = string.Format( "NumSegments : {0} - PhaseDiffUnits : {1} - Flip : {2} - NumWrongAnswers : {3} \n" +
													"\t\t\t\t\t\t\t\t\t\t\t\t\t - DiffUnits : {4} - ExtraColorUnits : {5} - LessColorUnits : {6} \n" +
													"\t\t\t\t\t\t\t\t\t\t\t\t\t - ShuffleSegments : {7}",
											param_originalColorSequence.NumSegments,
											phaseDiffUnits,
											flip,
											totalWrongAnswers,
											diffUnits,
											extraColorUnits,
											lessColorUnits,
											shuffleSegments );

		Logger.Info( infoString );

		// Difficulty is scored from the recorded amounts rather than from the built sequences.
		levelParams.difficulty = CalculateDifficulty(   param_originalColorSequence.NumSegments,
														phaseDiffUnits,
														flip,
														totalWrongAnswers,
														diffUnits,
														extraColorUnits,
														lessColorUnits,
														shuffleSegments);

		Logger.Info( "Difficulty " + levelParams.difficulty );

		return levelParams;
	}

	/// <summary>
	/// Combines per-feature factors into one score. Ranged features go through CalculateFactor.
	/// Phase diff, flip, broken segments and shuffle read fixed factors from the manager, and a
	/// zero or false input leaves its factor at 0.
	/// </summary>
	protected float CalculateDifficulty(	int totalSegments,
											int phaseDiffUnits,
											bool flip,
											int numWrongAnswers,
											int diffUnits,
											int extraColorUnits,
											int lessColorUnits,
											bool shuffleSegments)
	{
        float segmentsFactor = 0;
        float phaseDiffFactor = 0;
        float flipFactor = 0;
        float brokenSegmentsFactor = 0;
        float wrongAnswersFactor = 0;
        float diffUnitsFactor = 0;
        float extraColorUnitsFactor = 0;
        float lessColorUnitsFactor = 0;
        float shuffleSegmentsFactor = 0;

        // The segment count is scored against its own range, so that range and the factor range
        // must both exist in the manager's parameters.
        segmentsFactor = CalculateFactor(totalSegments, "total_segments_range", "total_segments_range_factor");

        // A nonzero phase diff takes precedence over flip. When neither is recorded, the
        // broken-segments factor applies, which includes the case where the correct answer was
        // left untransformed.
        if (phaseDiffUnits != 0)
        {
            phaseDiffFactor = manager.GetParam<float>( "flip_factor" );
        }
        else if (flip)
        {
            flipFactor = manager.GetParam<float>( "flip_factor" );
        }
        else
        {
            brokenSegmentsFactor = manager.GetParam<float>( "broken_segments_factor" );
        }

        wrongAnswersFactor = CalculateFactor(numWrongAnswers, "total_wrong_answers_range", "total_wrong_answers_range_factor");

		// A zero amount means this wrong-answer type was not drawn, so its factor stays 0.
		if (diffUnits != 0)
		{
			// The value scored is 12 minus the amount. For example, diffUnits 3 is scored as 9
			// against width_diff_units_range.
			diffUnitsFactor = CalculateFactor(12 - diffUnits, "width_diff_units_range", "width_diff_units_range_factor");
		}

		if (extraColorUnits != 0)
		{
            extraColorUnitsFactor = CalculateFactor(12 - extraColorUnits, "extra_color_units_range", "extra_color_units_range_factor");
		}

		if (lessColorUnits != 0)
		{
            // This uses the same inversion as above. For example, lessColorUnits 5 is scored as 7
            // against less_color_units_range.
            lessColorUnitsFactor = CalculateFactor(12 - lessColorUnits, "less_color_units_range", "less_color_units_range_factor");
		}

		if (shuffleSegments)
		{
            shuffleSegmentsFactor = manager.GetParam<float>( "shuffle_segments_factor" );
		}

		// These are the factor values, logged before they are combined.
		string infoString = string.Format( "TotalSegment : {0} - PhaseDiff : {1} - Flip : {2} - BrokenSegments : {3} - NumWrongAnswers : {4} \n" +
													"\t\t\t\t\t\t\t\t\t\t\t\t\t - DiffUnits : {5} - ExtraColorUnits : {6} - LessColorUnits : {7} \n" +
													"\t\t\t\t\t\t\t\t\t\t\t\t\t - ShuffleSegments : {8}",
											segmentsFactor,
											phaseDiffFactor,
											flipFactor,
											brokenSegmentsFactor,
											wrongAnswersFactor,
											diffUnitsFactor,
											extraColorUnitsFactor,
											lessColorUnitsFactor,
											shuffleSegmentsFactor );

		Logger.Info( infoString );

        // Order matters. The phase-diff, flip, broken-segment and shuffle factors scale the running total
        // built so far, while the others add flat amounts. For example, a segments factor of 2
        // with flipFactor 0.5 gives 3, and shuffle then scales all the terms summed before it.
        float factor = 0;
        factor += segmentsFactor;
        factor += factor * phaseDiffFactor;
        factor += factor * flipFactor;
        factor += factor * brokenSegmentsFactor;
        factor += wrongAnswersFactor;
        factor += diffUnitsFactor;
        factor += extraColorUnitsFactor;
        factor += lessColorUnitsFactor;
        factor += factor * shuffleSegmentsFactor;

		return factor;
	}

	/// <summary>
	/// Maps a parameter value from its configured range onto a factor range. Both ranges are looked
	/// up by name in the manager.
	/// </summary>
	protected float CalculateFactor( float paramValue, string paramRangeName, string factorRangeName )
	{
		Range paramRange = manager.GetParam<Range>( paramRangeName );
		float paramMin = paramRange.min;
		float paramMax = paramRange.max;

		Range factorRange = manager.GetParam<Range>( factorRangeName );

		// An exact match with the parameter's minimum returns the midpoint of the factor range
		// without calling InterpolateRange. For example, a factor range of 1 to 3 gives 2.
		if ( paramValue == paramMin )
		{
			return factorRange.min + ( factorRange.max - factorRange.min ) / 2;
		}

		// Every other value, including one outside the parameter range, is passed to the Range's
		// own interpolation.
		return factorRange.InterpolateRange( paramMin, paramMax, paramValue );
	}
}
