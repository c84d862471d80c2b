/*
 * Ranks a finished play's noteworthy outcomes by fixed weights and picks the heaviest one as the
 * result to highlight. The two public entry points build a dictionary of attribute-to-weight
 * entries, one for a single game result and one for a whole session of results, then scan it for
 * the largest weight and log every entry. Each update helper writes its own attribute keys into
 * that shared dictionary, so the order of updates doesn't change the winner. Play counts, best
 * scores and insane-round totals are read from the global metrics singletons and the service
 * locator while weighing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValleRia.Logging;
using ValleRia.Application;

using Brimenex.GameMetrics;

using ZENLALIA.Content;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Heuristic calculator that produces importance "weight" for performance result attributes.
	/// It is used to determine the most important result attribute.
	/// The weights are curbs, in a sense -- as soon as a more important result attribute is identified a lesser
	/// important one is never used.
	/// </summary>
	public class ResultsAttributeWeightCalculator
	{
		private System.Random m_Random;
		
		/// <summary>
		/// Weights only matter relative to each other; an attribute can win only by beating
		/// NothingSignificant's 81, so values at or below that never surface.
		/// </summary>
		private static float WEIGHT_FIRST_INSANE_ROUND = 1000f;
		private static float WEIGHT_FIRST_FEW_TIMES_INSANE_ROUNDS_REACHED = 800f;
		private static float WEIGHT_NEW_SKILL_RANK = 900f;
		private static float WEIGHT_AMAZING_FIRST_SESSION_EVER = 600f;
		private static float WEIGHT_AMAZING_SESSION = 400f;
		private static float WEIGHT_GREAT_FIRST_SESSION_EVER = 300f;
		private static float WEIGHT_GREAT_SESSION = 250f;
		private static float WEIGHT_DECENT_FIRST_SESSION_EVER = 200f;
		private static float WEIGHT_BEST_SCORE = 100f;
		private static float WEIGHT_DECENT_SESSION = 90f;
		private static float WEIGHT_NOTHING_SIGNIFICANT = 81f;

		private static float WEIGHT_ALL_INDICES_TRAINED_GREATLY = 900f;
		private static float WEIGHT_ALL_INDICES_TRAINED_WELL = 500f;

		public ResultsAttributeWeightCalculator()
		{
			m_Random = new System.Random();
		}

		/// <summary>
		/// Ties keep whichever maximal entry the dictionary enumerates first, because the
		/// comparison is strictly greater-than.
		/// </summary>
		public MostImportantResult GetSingleResultsBestAttribute( GameResultInfo _result, IPlaySessionInfoProvider _sessionInfo )
		{
			IDictionary<ImportantResultAttribute, float> allAttributes = GetSingleAllWeights( _result, _sessionInfo );
			
			//Pick the attribute with the highest weight:
			//===========================================
			float best = -1f;
			// Stays NothingSignificant if the dictionary has no entry above -1; since every weight
			// is zero or more, the 81 baseline entry beats all zero-weight entries.
			ImportantResultAttribute importantAttribute = ImportantResultAttribute.NothingSignificant;
			foreach( var pair in allAttributes )
			{
				if( pair.Value > best )
				{
					best = pair.Value;
					importantAttribute = pair.Key;
				}
			}
			DumpAttributes( allAttributes, importantAttribute );
			
			return new MostImportantResult( importantAttribute );
		}
		
		/// <summary>
		/// _results must be non-empty: the composite helpers call LINQ Average on the stars list,
		/// which throws InvalidOperationException on an empty sequence.
		/// </summary>
		public MostImportantResult GetCompositeResultsBestAttribute( IList<GameResultInfo> _results
			, IPlaySessionInfoProvider _sessionInfo, IProgressStatsProvider _statsProvider, SessionState _sessionState )
		{
			IDictionary<ImportantResultAttribute, float> allAttributes = GetCompositeAllWeights( _results, _sessionInfo, _statsProvider, _sessionState );

			//Pick the attribute with the highest weight:
			//===========================================
			float best = -1f;
			ImportantResultAttribute importantAttribute = ImportantResultAttribute.NothingSignificant;
			foreach( var pair in allAttributes )
			{
				if( pair.Value > best )
				{
					best = pair.Value;
					importantAttribute = pair.Key;
				}
			}
			DumpAttributes( allAttributes, importantAttribute );
			
			return new MostImportantResult( importantAttribute );
		}
		
		private IDictionary<ImportantResultAttribute, float> GetSingleAllWeights( GameResultInfo _result, IPlaySessionInfoProvider _sessionInfo )
		{
			// The baseline entry is inserted first, so any attribute must score above 81 to
			// displace it.
			Dictionary<ImportantResultAttribute, float> allAttributes = new Dictionary<ImportantResultAttribute, float>
			{
				{ ImportantResultAttribute.NothingSignificant, WEIGHT_NOTHING_SIGNIFICANT }
			};

			//Calculate stars percent:
			//========================
			float starsPercent = GetStarsPercent( _sessionInfo.DifficultyConfig.DifficultySkillRank, _result );

			//Some singular results attributes:
			//=================================
			SingleUpdateFirstTimeWeight( _result.gameId, starsPercent, allAttributes );
			// Both this and the first-time update read the same play count and split on it, so for
			// one result only one pair of them can be nonzero.
			SingleUpdateAnyTimeWeight( _result.gameId, starsPercent, allAttributes );
			SingleUpdateScoreWeight( _result.score, _result.gameId, allAttributes );
			SingleUpdateInsaneRoundWeight( _result.insaneRoundLevel, _result.gameId, allAttributes );
			// Skill rank is compared by its underlying integer, so any rise in rank counts, not
			// just a specific step.
			SingleUpdateSkillRankWeight( _result.SkillRankBefore, _result.SkillRankAfter, allAttributes );
			
			return allAttributes;
		}

		private IDictionary<ImportantResultAttribute, float> GetCompositeAllWeights( IList<GameResultInfo> _results
			, IPlaySessionInfoProvider _sessionInfo, IProgressStatsProvider _statsProvider, SessionState _sessionState )
		{
			// AllInsane and SkillsTrainedEquallyWell are only added when their condition holds, so
			// they may be absent rather than zero.
			Dictionary<ImportantResultAttribute, float> allAttributes = new Dictionary<ImportantResultAttribute, float>
			{
				{ ImportantResultAttribute.NothingSignificant, WEIGHT_NOTHING_SIGNIFICANT }
			};

			//Collect per-result properties:
			//==============================
			List<string> curSessionMinigames = new List<string>();
			List<float> allStarsPercent = new List<float>();
			List<bool> allInsane = new List<bool>();
			foreach( GameResultInfo result in _results )
			{
				curSessionMinigames.Add( result.gameId );
			
				// Every result uses the session's single difficulty rank as the star total, not a
				// per-game rank.
				float starsPercent = GetStarsPercent( _sessionInfo.DifficultyConfig.DifficultySkillRank, result );
				allStarsPercent.Add( starsPercent );

				allInsane.Add( result.insaneRound );
			}
			
			//Some singular results attributes:
			//=================================
			CompositeUpdateFirstTimeWeight( curSessionMinigames, allStarsPercent, allAttributes );
			CompositeUpdateAnyTimeWeight( curSessionMinigames, allStarsPercent, allAttributes );
			CompositeUpdateInsane( curSessionMinigames, allInsane, allAttributes );
			CompositeUpdateTrainedSkills( curSessionMinigames, _statsProvider, _sessionState, allAttributes );
			
			return allAttributes;
		}
		
		private void SingleUpdateFirstTimeWeight( string _minigame, float _starsPercent, IDictionary<ImportantResultAttribute, float> _weights )
		{
			// A missing play-count metric reads as 0, which falls into neither branch below.
			int timesPlayed = GetTimesPlayedMinigame( _minigame );
			
			float decentWeight = 0;
			float greatWeight = 0;
			// A count of exactly 1 is treated as the first play; e.g. starsPercent 0.5 on that
			// play gives FirstTimeDecent 200, while 0.6 or more gives FirstTimeGreat 300 instead.
			if( timesPlayed == 1 )
			{
				//This is the very fist time playing the minigame:
				if( _starsPercent >= 0.6f )
				{
					greatWeight = WEIGHT_GREAT_FIRST_SESSION_EVER;
				}
				else if( _starsPercent >= 0.2f )
				{
					decentWeight = WEIGHT_DECENT_FIRST_SESSION_EVER;
				}
			}
			
			//Merge weights:
			_weights[ ImportantResultAttribute.FirstTimeDecent ] = decentWeight;
			_weights[ ImportantResultAttribute.FirstTimeGreat ] = greatWeight;
		}

		private void SingleUpdateAnyTimeWeight( string _minigame, float _starsPercent, IDictionary<ImportantResultAttribute, float> _weights )
		{
			int timesPlayed = GetTimesPlayedMinigame( _minigame );
			
			float decentWeight = 0;
			float greatWeight = 0;
			// Thresholds here are stricter than on a first play: 0.75 or more gives AnyTimeGreat
			// 250, and 0.6 up to 0.75 gives AnyTimeDecent 90, which just clears the 81 baseline.
			if( timesPlayed > 1 ) //Not the first time
			{
				if( _starsPercent >= 0.75f )
				{
					greatWeight = WEIGHT_GREAT_SESSION;
				}
				else if( _starsPercent >= 0.6f )
				{
					decentWeight = WEIGHT_DECENT_SESSION;
				}
			}
			
			//Merge weights:
			_weights[ ImportantResultAttribute.AnyTimeDecent ] = decentWeight;
			_weights[ ImportantResultAttribute.AnyTimeGreat ] = greatWeight;
		}

		private void SingleUpdateScoreWeight( int _score, string _minigame, IDictionary<ImportantResultAttribute, float> _weights )
		{
			float bestScoreWeight = 0;
			// Matching the stored best score also qualifies, because the test is greater-or-equal,
			// but a first play never earns it.
			if( _score >= GetBestScore( _minigame ) && !IsFirstTimePlayingMinigame( _minigame ) )
			{
				bestScoreWeight = WEIGHT_BEST_SCORE;
			}
			_weights[ ImportantResultAttribute.Score ] = bestScoreWeight;
		}

		private void SingleUpdateInsaneRoundWeight( int _insaneRoundsReached, string _minigame, IDictionary<ImportantResultAttribute, float> _weights )
		{
			int totalInsaneRounds = GetTotalInsaneRounds( _minigame );
			
			float firstWeight = 0;
			float weight = 0;
			// Only results that reached an insane round are weighed. A stored total of 1 yields
			// FirstInsaneRound 1000; totals of 2 or 3 yield InsaneRound 800; 4 or more yields
			// nothing, so the attribute fades once it's routine.
			if( _insaneRoundsReached > 0 )
			{
				//This is first time in this session an insane round is reached:
				if( totalInsaneRounds == 1 )
				{
					firstWeight = WEIGHT_FIRST_INSANE_ROUND;
				}
				else if(totalInsaneRounds > 1 && totalInsaneRounds < 4 )
				{
					weight = WEIGHT_FIRST_FEW_TIMES_INSANE_ROUNDS_REACHED;
				}
			}
			
			//Merge weights:
			_weights[ ImportantResultAttribute.InsaneRound ] = weight;
			_weights[ ImportantResultAttribute.FirstInsaneRound ] = firstWeight;
		}
		
		private void SingleUpdateSkillRankWeight( SkillRank _rankBefore, SkillRank _rankAfter, IDictionary<ImportantResultAttribute, float> _weights )
		{
			float weight = 0;
			if( ( int )_rankAfter > ( int )_rankBefore )
			{
				weight = WEIGHT_NEW_SKILL_RANK;
			}
			
			_weights[ ImportantResultAttribute.SkillRank ] = weight;
		}

		private void CompositeUpdateFirstTimeWeight( IList<string> _minigames, IList<float> _allStarPercent, IDictionary<ImportantResultAttribute, float> _weights )
		{
			// The session counts as a first session only if the summed play counts don't exceed
			// the number of games. For example, three games played once each give 3 ≤ 3, but if
			// one of them was played twice the sum is 4 and no first-time weight is given.
			int theNumberOfGames = _minigames.Count;
			int totalTimesPlayed = 0;
			// The composite score is the plain mean of per-game star fractions.
			float compositeScore = _allStarPercent.ToList().Average();

			foreach( string minigame in _minigames )
			{
				totalTimesPlayed += GetTimesPlayedMinigame( minigame );
			}
			
			float decentWeight = 0;
			float greatWeight = 0;
			float amazingWeight = 0;
			if( totalTimesPlayed <= theNumberOfGames )
			{
				//This is the very fist time playing this session:
				if( compositeScore >= 0.8f )
				{
					amazingWeight = WEIGHT_AMAZING_FIRST_SESSION_EVER;
				}
				else if( compositeScore >= 0.6f )
				{
					greatWeight = WEIGHT_GREAT_FIRST_SESSION_EVER;
				}
				else if( compositeScore >= 0.2f )
				{
					decentWeight = WEIGHT_DECENT_FIRST_SESSION_EVER;
				}
			}
			
			//Merge weights:
			_weights[ ImportantResultAttribute.FirstTimeDecent ] = decentWeight;
			_weights[ ImportantResultAttribute.FirstTimeGreat ] = greatWeight;
			_weights[ ImportantResultAttribute.FirstTimeAmazing ] = amazingWeight;
		}

		private void CompositeUpdateAnyTimeWeight( IList<string> _minigames, IList<float> _allStarPercent, IDictionary<ImportantResultAttribute, float> _weights )
		{
			// Unlike the first-time check this applies to every session, so a first session can
			// set both families; with a mean of 0.85 the result is FirstTimeAmazing 600 against
			// AnyTimeAmazing 400, and 600 wins.
			float compositeScore = _allStarPercent.ToList().Average();
			
			float decentWeight = 0;
			float greatWeight = 0;
			float amazingWeight = 0;
			if( compositeScore >= 0.7f )
			{
				amazingWeight = WEIGHT_AMAZING_SESSION;
			}
			else if( compositeScore >= 0.5f )
			{
				greatWeight = WEIGHT_GREAT_SESSION;
			}
			else if( compositeScore >= 0.3f )
			{
				decentWeight = WEIGHT_DECENT_SESSION;
			}
			
			//Merge weights:
			_weights[ ImportantResultAttribute.AnyTimeDecent ] = decentWeight;
			_weights[ ImportantResultAttribute.AnyTimeGreat ] = greatWeight;
			_weights[ ImportantResultAttribute.AnyTimeAmazing ] = amazingWeight;
		}
		
		private void CompositeUpdateInsane( IList<string> _minigames, IList<bool> _insane, IDictionary<ImportantResultAttribute, float> _weights )
		{
			int inSaneCount = 0;
			foreach( bool insane in _insane )
			{
				if( insane == true )
				{
					inSaneCount += 1;
				}
			}
			
			// Every game reaching an insane round weighs as a first insane round does.
			float weight = WEIGHT_FIRST_INSANE_ROUND;
			// Requires every game in the session to have reached an insane round; a single miss
			// leaves AllInsane unset.
			if( inSaneCount == _minigames.Count )
			{
				//Merge weights:
				_weights[ ImportantResultAttribute.AllInsane ] = weight;
			}
		}
		
		private void CompositeUpdateTrainedSkills( IList<string> _minigames, IProgressStatsProvider _statsProvider, SessionState _sessionState, IDictionary<ImportantResultAttribute, float> _weights )
		{
			Dictionary<string, float> skillIndexDeltas = new Dictionary<string, float>();
			foreach( string minigame in _minigames )
			{
				string skillCategory = MinigameInfo.GetPrimarySkill( minigame );
				int currentSkillLevel = _statsProvider.GetCategorySkillIndex( skillCategory );
				int initialSkillLevel = _sessionState.InitialSnapshot.GetCategoryIndex( skillCategory );

				int delta = currentSkillLevel - initialSkillLevel;
				// A gain of 60 index points maps to 1.0. For example, a gain of 67 gives about
				// 1.117, which passes the 1.1 moderate bar, and a gain of 85 gives about 1.417,
				// which also passes the 1.4 great bar.
				float deltaPercent = delta / 60f;
				// Several minigames sharing one primary skill write the same key, so the
				// dictionary holds one entry per skill and the checks below compare against the
				// number of skills.
				skillIndexDeltas[ skillCategory ] = deltaPercent;
			}
			
			float moderatelyImprovedIndices = 0;
			float greatlyImprovedIndices = 0;
			foreach( KeyValuePair<string, float> pair in skillIndexDeltas )
			{
				// Counts are compared to the number of distinct skills, so games sharing a skill
				// are counted once.
				if( pair.Value > 1.1f )
				{
					// The two checks are independent, so a greatly improved skill is also counted
					// as moderately improved, and the great count can never exceed the moderate
					// count.
					moderatelyImprovedIndices += 1;
				}

				if( pair.Value > 1.4f )
				{
					greatlyImprovedIndices += 1;
				}
			}
			
			// The great tier is tested first so that sessions meeting both bars get 900 rather
			// than 500; if any skill misses the moderate bar the key is never written.
			if( greatlyImprovedIndices == skillIndexDeltas.Count ) //All greatly improved
			{
				_weights[ ImportantResultAttribute.SkillsTrainedEquallyWell ] = WEIGHT_ALL_INDICES_TRAINED_GREATLY;
			}
			else if( moderatelyImprovedIndices == skillIndexDeltas.Count ) //All moderately improved
			{
				_weights[ ImportantResultAttribute.SkillsTrainedEquallyWell ] = WEIGHT_ALL_INDICES_TRAINED_WELL;
			}
		}
		
		private float GetBestScore( string _minigame )
		{
			return ZENLALIAMetrics.Instance.GetBestScore( _minigame );
		}
		
		private int GetTotalInsaneRounds( string _minigame )
		{
			return ZENLALIAMetrics.Instance.GetTotalInsaneRoundsReached( _minigame );
		}
		
		private int GetTimesPlayedMinigame( string _minigame )
		{
			// Play counts come from the session provider's metrics, found through the service
			// locator, rather than from the provider passed into the public methods.
			IMetricsValueProvider minigameMV = ServicesByType.GetService<IPlaySessionInfoProvider>().Metrics;
			// The key is a per-minigame metric built from the "{0}_total_games" pattern, with 0 as
			// the default when absent.
			int timesPlayed = minigameMV.GetMetric<int>( ZENLALIARuleConsts.GetMiniGameSpecificMetric( "{0}_total_games", _minigame ), 0 );
			
			return timesPlayed;
		}
		
		private bool IsFirstTimePlayingMinigame( string _minigame )
		{
			return GetTimesPlayedMinigame( _minigame ) == 1;
		}
		
		private float GetStarsPercent( SkillRank _rank, GameResultInfo _result )
		{
			int totalStars = SkillRankUtils.GetTotalStarsForSkillRank( _rank );
			float starsPercent = _result.starProgressInternal / totalStars;
			
			return starsPercent;
		}
		
		private void DumpAttributes( IDictionary<ImportantResultAttribute, float> _all, ImportantResultAttribute _selected )
		{
			List<string> result = new List<string>();
			foreach( var pair in _all )
			{
				result.Add( pair.Key + ": " + pair.Value );
			}
			
			// Logs one line such as "Key: weight, ..." followed by the chosen attribute wrapped in
			// bold markup, to show why an attribute won.
			Logger.Debug( string.Join( ", ", result.ToArray() ) + " --> best=<b>" + _selected + "</b>", null );
		}
	}
}
