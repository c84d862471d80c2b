/*
 * Turns one finished game into progression updates. Earned XP comes from a fixed chain of additive
 * bonuses, multipliers and an early-game cap, plus a possible top-up to level 2, and is added to
 * both resource states. That XP feeds a chain of skill indices on a 0 to 1000 scale: a
 * per-minigame index from a weighted list of recent XP, a category index averaging the minigame
 * indices that share a primary skill, and an overall index averaging all categories. Each stage
 * reads back what the previous stage saved in the formula storage. The history step then snapshots
 * those freshly saved values and stores the serialized history.
 */
using Brimenex.GameMetrics;
using Brimenex.State;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.ExpiringAccess;
using ValleRia.Serialization;
using ValleRia.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA.History;

namespace ZENLALIA.Content {
	
	/// <summary>
	/// Updates the progression stats:
    ///		- xp        
	///		- level
	///		- skillIndexes
	///		- player history
	/// </summary>
	public class PlayerStatsCalculator {
		/// <summary>
		/// Upper bound of every skill index: each index is a fraction of a reference XP, scaled by
		/// this value and then clamped to it.
		/// </summary>
		public const int MAX_INDEX_VALUE = 1000;
		/// <summary>
		/// Weight given in the category average to a minigame with zero plays, so unplayed games
		/// pull the average down without dominating it.
		/// </summary>
		private const float NOT_PLAYED_MINIGAME_WEIGHT_FACTOR = 0.2f;

		/// <summary>
		/// When true, the minigame average divides by the number of weights, so missing sessions
		/// count as zero XP. At its default of false, it divides only by the sum of the weights
		/// actually used.
		/// </summary>
		private bool m_minigameIndexIncludeNonPlayedSessions;
		/// <summary>
		/// When true, every minigame in the category adds to the divisor; when false, only those
		/// with a stored index above zero do.
		/// </summary>
		private bool m_categoryIndexIncludeNotPlayed = true;
		
		private IPlayerStatsFormulaDataStorage	m_statsStorage;
		private IHistoricalMetricsProvider		m_metricsProvider;
      
        public PlayerStatsCalculator(IPlayerStatsFormulaDataStorage _statsStorage, IHistoricalMetricsProvider _metricsProvider)
		{
			m_statsStorage=_statsStorage;
			m_metricsProvider=_metricsProvider;
		}

        /// <summary>
        /// UpdateLevel reads the XP that UpdateXP has just added, and the history snapshot reads
        /// the level and indices saved by both earlier steps, so these calls cannot be reordered.
        /// </summary>
        public void UpdateStats(GameResults _results, MetricsContainer _metrics, IResourceCollection _selectedState, IResourceCollection _diffState)
		{
			// calculate xp and skills
			UpdateXP(_results,_selectedState,_diffState);
			UpdateLevel(_selectedState);
            
			// update historical data
			UpdateHistoricalData(_results,_metrics,_selectedState);
		}

		/// <summary>
		/// Returns the total including any level-2 top-up. A zero total still reaches the skill
		/// update, so a game with no hits pushes a 0 into the recent-XP list and lowers the
		/// average.
		/// </summary>
		private int UpdateXP(GameResults _results,IResourceCollection _selectedState,IResourceCollection _diffState)
		{
			// calculate xp
			int xpAmount = CalculateEarnedXP(_results);
		
			// check apply bonus for low levels
			xpAmount += CheckGiveXPBonus(_selectedState,_diffState);

			// The same increment is written to both collections.
			if (xpAmount>0) {
				_selectedState.AddResourceCount("xp",xpAmount);
				_diffState.AddResourceCount("xp",xpAmount);
			}

			// skill calculations
			UpdateSkillIndices(_results.minigame,xpAmount);


			return xpAmount;
		}

		private void UpdateSkillIndices(string _minigame,int _xp)
		{
			// recalculate minigame index with xp
			UpdateMinigameSkillIndex(_minigame,_xp);

			// recalculate skill indices
			UpdateCategorySkillIndex(_minigame);

			// recalculate overall index
			UpdateOverallSkillIndex();
		}

        private void UpdateMinigameSkillIndex(string _minigame,int _xp) {

			// Weights are matched by recency: weights[0] applies to the newest XP, weights[1] to
			// the one before, and so on.
			var weights		= m_statsStorage.GetWeightsForSkillCalculation().ToList();
			var xpList		= m_statsStorage.GetLatestXPList(_minigame).ToList();
            int weightCount = weights.Count;

			// add new xp and trim
            xpList.Insert(0,_xp);
			xpList=xpList.Take(weightCount).ToList();
            // Weights are cut to the list length so both line up when the history is shorter than
            // the weight list.
            weights = weights.Take(xpList.Count).ToList();

            SW.Logger.Debug(" ||NOW|| latestXPList =" + xpList.Count + " --> "+string.Join(",",xpList.ConvertAll(x=>x.ToString()).ToArray()));
            SW.Logger.Debug(" ||NOW|| weights =" + weights.Count + " --> "+string.Join(",",weights.ConvertAll(x=>x.ToString()).ToArray()));
            
			// In the example, with the flag off the divisor is 3+2+1 = 6. With only one stored
			// entry the list would be [80,100] and the divisor 5, so a short history is not
			// diluted.
			float totalWeight = (m_minigameIndexIncludeNonPlayedSessions ? weightCount : weights.Sum() );

			// save latest attempts history
			m_statsStorage.SaveLatestXPList(_minigame,xpList);

			// calculate weighted xp average
            float weightedSum=0;
            for (int i=0; i<weights.Count; i++) {
                weightedSum+=weights[i]*xpList[i];
            }
            // Example: 3*80 + 2*100 + 1*50 = 490, and 490 / 6 is about 81.67.
            float weightedAverage=weightedSum/totalWeight;
            
            SW.Logger.Debug(" ~~~~~~~~~~~~~~~ minigame["+_minigame+"] weightedSum="+weightedSum+" totalWeight="+totalWeight+" weightedAverage="+weightedAverage);

			// calculate skill for minigame
            int minigameSkill=CalculateMinigameSkillIndex(_minigame,weightedAverage);

            // save minigame skill
			if (minigameSkill>0) {
				m_statsStorage.SaveMinigameIndex(_minigame,minigameSkill);
			}
        }

		/// <summary>
		/// Rebuilds the index of the minigame's first listed skill from every minigame sharing that
		/// skill. It relies on UpdateMinigameSkillIndex having already saved the new minigame
		/// index.
		/// </summary>
		private void UpdateCategorySkillIndex(string _minigame)
		{
            string primarySkill = MinigameInfo.GetSkills(_minigame).FirstOrDefault();
            IList<string> minigameIDs=MinigameInfo.GetMinigamesBySkill(primarySkill );

			if (minigameIDs.Count == 0) {
                SW.Logger.Error("Error when calculating category skill: " + primarySkill+". No mini games exist in category.");
                return;
            }

            int skillSum = 0;
            float totalWeight = 0.0f;
            foreach (string minigameID in minigameIDs) {
                int lastSkillIndex = m_statsStorage.GetMinigameSkillIndex(minigameID);
                int timesPlayed = m_metricsProvider.GetTimesPlayedMinigame(minigameID);
                // The game being processed is counted once more, so its own weight here is at
                // least 1.
                if (minigameID == _minigame) {
                    timesPlayed++;
                }
                skillSum += lastSkillIndex * timesPlayed;
                
                if (m_categoryIndexIncludeNotPlayed || lastSkillIndex>0) {
                    // An unplayed minigame adds 0 to the sum but 0.2 to the divisor. Example: A
                    // has index 400 and 2 earlier plays (3 with this one), and B has index 0 and
                    // no plays; 1200 / 3.2 = 375.
                    totalWeight += (timesPlayed>0 ? timesPlayed : NOT_PLAYED_MINIGAME_WEIGHT_FACTOR);
	            }

                ValleRia.Logging.Logger.Debug(" ["+minigameID+"] index sum= " + skillSum + ", games_played["+minigameID+"]= " + timesPlayed);
            }

			// avoid divisions by 0
			if (totalWeight==0.0f) {
				totalWeight=1.0f;
			}
            ValleRia.Logging.Logger.Debug("   [" + primarySkill + "] sum= " + skillSum + ", totalTimesPlayed=" + totalWeight);
 
            int newAverage = (int) (Math.Floor(skillSum/Convert.ToSingle(totalWeight)));

            int bestXPGlobal = m_statsStorage.GetBestXPForSkill(primarySkill);
            // The average is scaled against the best XP stored for the skill. Example: average 375
            // with a best of 500 gives floor(375000 / 500) = 750. An average above the best would
            // exceed 1000 and is clamped below.
            int newSkillIndex = (int)(Math.Floor(MAX_INDEX_VALUE * newAverage / (float)bestXPGlobal));

            if (newSkillIndex > MAX_INDEX_VALUE) {
	            newSkillIndex = MAX_INDEX_VALUE;
            }
            SW.Logger.Debug( "<b> ---- Category ["+primarySkill+"] skill average="+newAverage+" skillIndex=<color=#009905ff>"+newSkillIndex+"</color> / "+MAX_INDEX_VALUE+" (global best="+bestXPGlobal+")</b>");

			// As with the minigame index, a zero result does not overwrite the stored category
			// index.
			if (newSkillIndex>0) {
	            m_statsStorage.SaveCategoryIndex(primarySkill, newSkillIndex);
            }
		}

        /// <summary>
        /// Takes the plain mean of the stored category indices over every skill. Example: 750, 500
        /// and 0 give floor(1250 / 3) = 416. Unlike the other indices, this one is saved even when
        /// it is zero.
        /// </summary>
        private void UpdateOverallSkillIndex() {
            IList<string> categories = MinigameInfo.AllSkills;
            float skillSum = 0.0f;
            foreach (string primarySkill in categories) {
                skillSum += m_statsStorage.GetCategorySkillIndex(primarySkill);
            }
            int newSkillIndex = (int)(Math.Floor(skillSum / categories.Count));
	        if (newSkillIndex > MAX_INDEX_VALUE) {
				newSkillIndex = MAX_INDEX_VALUE;
	        }
	        m_statsStorage.SaveOverallIndex(newSkillIndex);

	        SW.Logger.Debug("<b>  Overall index --> "+skillSum+"/"+ categories.Count+" --> skillIndex=<color=#009905ff>"+newSkillIndex+"</color> / "+MAX_INDEX_VALUE+"</b>");
        }

        private void UpdateHistoricalData(GameResults _results,MetricsContainer _metrics,IResourceCollection _selectedState)
		{
			ISerializer serializer = ServicesByType.GetService<ISerializer>();
			IHistoricalEntryCollectionFilter filter = ServicesByType.GetService<IHistoricalEntryCollectionFilter>();
			// The history is rebuilt from the metrics through a fresh provider on each call, and
			// the new entry is appended to it.
			History.HistoryEntryCollection playerHistory = GetHistoricalDataProvider(_metrics).PlayerHistory;

			History.HistoryEntry newHistoryEntry = new History.HistoryEntry(DateTime.Now);

			string minigameID = _results.minigame;
			// Reads the index saved moments earlier in UpdateXP; if that run produced zero, this
			// is the older stored value.
			int minigameSkillIndex = m_statsStorage.GetMinigameSkillIndex(minigameID);
			History.MinigameHistoryEntry minigameEntry = new History.MinigameHistoryEntry(minigameID, _results.score, minigameSkillIndex, _results.difficulty);
			newHistoryEntry.AddMinigameEntry(minigameEntry);


			string primarySkill = MinigameInfo.GetPrimarySkill(minigameID);
			int primarySkillIndex = m_statsStorage.GetCategorySkillIndex(primarySkill);
			History.SkillCategoryHistoryEntry primarySkillEntry = new History.SkillCategoryHistoryEntry(primarySkill, primarySkillIndex);
			newHistoryEntry.AddCategoryEntry(primarySkillEntry);

			int currentLevel = m_statsStorage.PlayerLevel;
			// This count already includes the XP added for this game.
			int currentXP = _selectedState.GetResourceCount("xp");
			int currentOverallSkillIndex = m_statsStorage.GetOverallSkillIndex();
			History.GlobalHistoryEntry globalEntry = new History.GlobalHistoryEntry(currentLevel, currentXP, currentOverallSkillIndex);
			newHistoryEntry.SetGlobalEntry(globalEntry);

			playerHistory.Add(newHistoryEntry);

			// The filter runs after the add and before serialization, so the saved text reflects
			// the filtered collection.
			filter.FilterCollection(playerHistory);

			string serializedHistory = serializer.Serialize(playerHistory.GetSerializationData());
			m_statsStorage.SaveHistory(serializedHistory);
			ValleRia.Logging.Logger.Debug("<color=#000000ff>Saving new player history: \n" + serializedHistory + "</color>");

		}

		private History.IHistoricalDataProvider GetHistoricalDataProvider(MetricsContainer _metrics)
		{
			return new History.LumBasedHistoricalDataProvider(_metrics, ServicesByType.GetService<History.IHistoricalDataUnserializer>());
		}

		private int CalculateMinigameSkillIndex(string _minigame, float _weightedAverage) {

			int maxXP = m_statsStorage.GetMaxXPForMinigame(_minigame);

            // Example: average 81.67 with a max of 200 gives floor(81670 / 200) = 408. An average
            // above the max would give more than 1000 and is clamped.
            int skillIndex = (int)(Math.Floor((float)(MAX_INDEX_VALUE * _weightedAverage) / maxXP));
            if (skillIndex > MAX_INDEX_VALUE) {
				skillIndex = MAX_INDEX_VALUE;
			}

			SW.Logger.Debug("<b> Minigame ["+_minigame+"] --> "+_weightedAverage+" / "+maxXP +" >>>> skillIndex=<color=#009905ff>"+skillIndex+"</color> / "+MAX_INDEX_VALUE+"</b>");

			return skillIndex;
		}

		/// <summary>
		/// The level is one plus the highest milestone index whose value the XP strictly exceeds,
		/// found by scanning from the top. Example with milestones [0,100,300]: 150 XP gives level
		/// 2, 301 gives 3, and exactly 100 still gives 1.
		/// </summary>
		private void UpdateLevel(IResourceCollection _selectedState)
		{
			int xpCount = _selectedState.GetResourceCount("xp");
			IList<int> xpMilestones = m_statsStorage.GetLevelXPMilestones();
			int xpLevel = 1;
			for( int i = xpMilestones.Count - 1; i>=0; i-- )
			{
				if ( xpCount > xpMilestones[i] )
				{
					xpLevel = i+1;
					break;
				}
			}
			int prevLevel = m_statsStorage.PlayerLevel;
			// Used only for the log: the next level's threshold, or the last threshold when
			// already at the top level.
			string milestone=(xpLevel==xpMilestones.Count?xpMilestones[xpLevel-1].ToString():xpMilestones[xpLevel].ToString());
			SW.Logger.Debug(" **************************** UpdateLevel, xp=" + xpCount + ", prevLevel=" + prevLevel + ", newLevel=" + xpLevel + ", milestoneIndex="+milestone);
			m_statsStorage.SaveLevel(xpLevel);
		}

		/// <summary>
		/// Additive bonuses come first so the later multipliers scale them. The early-game cap runs
		/// last, so no later step can lift XP past it. A game with no hits earns nothing.
		/// </summary>
		private int CalculateEarnedXP(GameResults _results)
		{
			if (_results.hits <= 0) {
				return 0;
			}

			int xp = GetXPStandard();
			SW.Logger.Debug("CalculateEarnedXP after:standard="+NumColor(xp));

			UpdateXPForBonusLevel(ref xp, _results.bonusLevelUnlimited);
			SW.Logger.Debug("CalculateEarnedXP after:stars="+NumColor(xp)+", <color=#ffffff>starsUnlimited="+_results.bonusLevelUnlimited+", stars="+_results.bonusLevel+"</color>");

			UpdateXPForInsaneRounds(ref xp, _results.insaneRounds);
			SW.Logger.Debug("CalculateEarnedXP after:insane="+NumColor(xp));

			UpdateXPForFlawless(ref xp, _results.flawless);
			SW.Logger.Debug("CalculateEarnedXP after:flawless="+NumColor(xp));

			UpdateXPForDifficultyLevel(ref xp, _results.difficulty);
			SW.Logger.Debug("CalculateEarnedXP after:difficulty ("+_results.difficulty+")="+NumColor(xp));

			// Perk effects adjust the running value in place, between the difficulty and time-mode
			// multipliers.
			EffectExecutor.UpdateMinigameXP(_results.minigame,_results.mode,ref xp);
			SW.Logger.Debug("CalculateEarnedXP after:perks="+NumColor(xp));

			UpdateXPForTimeMode(ref xp, _results.timedMode, _results.reactionFactor);
			SW.Logger.Debug("CalculateEarnedXP after:timeMode ("+_results.timedMode+")="+NumColor(xp)+", <color=#ffffff>reactionFactor="+_results.reactionFactor+"</color>");

			UpdateXPForInsaneMode(ref xp, _results.insanityMode);
			SW.Logger.Debug("CalculateEarnedXP after:insanityMode ("+_results.insanityMode+")="+NumColor(xp));

			UpdateXPForFTUE(ref xp);
			SW.Logger.Debug("CalculateEarnedXP after:ftueLimits ="+NumColor(xp));

			SW.Logger.Debug("<b>CalculateEarnedXP final="+NumColor(xp)+"</b>");

			return xp;
		}

		/// <summary>
		/// From the fourth counted play onward, a player still below level 2 gets enough XP to
		/// clear the level-2 threshold, recorded as a Level2ForcedXPReward resource. The check uses
		/// XP before this game's earnings are added. Example: threshold 500, current 380, earned 40
		/// gives a top-up of 122 and a total of 542.
		/// </summary>
		private int CheckGiveXPBonus(IResourceCollection _selectedState,IResourceCollection _diffState)
		{
			// Plays are counted including this one, minus the legacy count.
			int playIndex = m_metricsProvider.GetTimesPlayedAnyMinigame() + 1;
			playIndex -= m_metricsProvider.GetTimesPlayedAnyMinigameLegacy();

			int minPlaysRequired = 4;
			if (playIndex < minPlaysRequired)
				return 0;

			int currentLevel = m_statsStorage.PlayerLevel;
			if (currentLevel >= 2)
				return 0;

			int currentXp = _selectedState.GetResourceCount("xp");

			int levelXpMilestone = m_statsStorage.GetXPAtLevel(2);
			// check if player has enough xp for new level
			if (currentXp < levelXpMilestone) {
				// The +2 keeps the total strictly above the milestone, which UpdateLevel requires
				// because it compares with a strict greater-than.
				int forcedXP=levelXpMilestone-currentXp+2;
				_selectedState.AddResource(new UserResourceSnip("Level2ForcedXPReward", 1, new Dictionary<string, object> { { "xp", forcedXP } }));
				_diffState.AddResourceCount("Level2ForcedXPReward",1);
				return forcedXP;
			}

			return 0;
		}

		/// <summary>
		/// Wraps a value in a rich-text color tag, for log output only.
		/// </summary>
		private string NumColor(object _c) {
			return "<color=#800080ff>"+_c.ToString()+"</color>";
		}

		public int GetXPStandard() {
			return m_statsStorage.XPStandard;
		}

		/// <summary>
		/// Adds a flat amount looked up by the fractional star count; no multiplier is involved.
		/// </summary>
		public void UpdateXPForBonusLevel(ref int _xp, float _stars)
		{
			_xp = _xp + m_statsStorage.GetXPForStars(_stars);
		}

        /// <summary>
        /// Adds a single tier bonus, checked from the top: at least the high limit, at least the
        /// mid limit, or strictly above the low limit. Reaching exactly the low limit earns
        /// nothing.
        /// </summary>
        public void UpdateXPForInsaneRounds(ref int _xp, int _insaneRoundsReached) {

            if (_insaneRoundsReached <= 0) {
	            return;
            }

            int low =m_statsStorage.InsaneLimitLow;
            int mid=m_statsStorage.InsaneLimitMid;
            int high=m_statsStorage.InsaneLimitHigh;

				SW.Logger.Debug("<color=#000000ff>UpdateXPForInsaneRounds, _insaneRoundsReached=" + _insaneRoundsReached + ", low_limit=" + low + ", mid_limit=" + mid + ", high_limit=" + high + ", low_tokens=" + m_statsStorage.XPInsaneLow + ", mid_tokens=" + m_statsStorage.XPInsaneMid + ", high_tokens=" + m_statsStorage.XPInsaneHigh + "</color>");
            if ( _insaneRoundsReached >= high ){
				_xp=_xp+m_statsStorage.XPInsaneHigh;
			}else if ( _insaneRoundsReached >= mid ) {
				_xp=_xp+m_statsStorage.XPInsaneMid;
            } else if (_insaneRoundsReached > low) {
				_xp=_xp+m_statsStorage.XPInsaneLow;
			}
        }

		/// <summary>
		/// The result is floored, so a factor of 1.5 turns 45 XP into 67.
		/// </summary>
		public void UpdateXPForFlawless(ref int _xp, bool _flawless) {
			if (_flawless) {
				_xp = (int) Math.Floor(_xp * m_statsStorage.XPFlawlessFactor);
			}
		}

        public void UpdateXPForDifficultyLevel(ref int _xp, SkillRank _skillRank) {
            _xp = (int)Math.Floor(_xp * m_statsStorage.GetXPFactorForSkillRank(_skillRank));
        }

		/// <summary>
		/// The factor moves linearly from First at reaction 0 to Second at reaction 1. Example:
		/// First 1.0, Second 1.5, reaction 0.4 gives 1.2, so 100 XP becomes 120.
		/// </summary>
		public void UpdateXPForTimeMode(ref int _xp, bool _timedMode, float _reactionFactor) {

			IPair<float,float> timeFactors = m_statsStorage.GetXPFactorsForTimeMode(_timedMode);

            float factor = timeFactors.First + _reactionFactor * (timeFactors.Second - timeFactors.First);
			_xp = (int) Math.Floor(factor * _xp);
		}

        public void UpdateXPForInsaneMode(ref int _xp, bool _insaneMode) {
            _xp = (int)Math.Floor(_xp * m_statsStorage.GetXPFactorForInsaneMode(_insaneMode));
        }

        /// <summary>
        /// During the first three counted plays, XP per game is capped at 0.9 / 3 = 0.3 of the
        /// level-2 threshold, so those plays together reach at most 90% of it. Example: a threshold
        /// of 500 caps each game at 150. From the fourth play on, CheckGiveXPBonus takes over.
        /// </summary>
        private void UpdateXPForFTUE(ref int _xp) {

            int playIndex = m_metricsProvider.GetTimesPlayedAnyMinigame()+1;
			playIndex -= m_metricsProvider.GetTimesPlayedAnyMinigameLegacy();

            int minPlaysRequired=4;

            float adjustedLimitFactor = 1/((float)minPlaysRequired-1);
			adjustedLimitFactor*=0.9f;

			if (playIndex<minPlaysRequired) {
				int xpLimitForLevel2=m_statsStorage.GetXPAtLevel(2);
				if (_xp>xpLimitForLevel2*adjustedLimitFactor) {
					_xp=(int) (xpLimitForLevel2*adjustedLimitFactor);
				}
			}
        }

		/// <summary>
		/// Modes other than workout and daily boost keep a factor of 1, so only the floor applies.
		/// </summary>
		public void UpdateXPForGameSession(ref int _xp, PlaySessionMode _mode) {

			float factor = 1.0f;

			switch (_mode) {
                case PlaySessionMode.CustomWorkout:
					factor = m_statsStorage.XPWorkoutFactor;
					break;

				case PlaySessionMode.DailyBoost:
					factor = m_statsStorage.XPDailyBoostFactor;
					break;
			}
			_xp = (int) Math.Floor(_xp*factor);
		}

		/// <summary>
		/// The helper is resolved from the service registry on every access rather than stored.
		/// </summary>
		private Perks.IPerkEffectExecutionHelper	EffectExecutor { get { return ServicesByType.GetService<Perks.IPerkEffectExecutionHelper>(); } }
	}
}
