/*
 * Computes the tokens for one game from runtime variables, looked up first per minigame and then
 * globally. Flat amounts for the base reward, stars, a flawless run and insane rounds are summed.
 * The total is then scaled by skill rank, time mode and insanity mode, doubled at most once, and
 * finally adjusted by perks. These multipliers round with Convert.ToInt32, which sends halves to
 * the nearest even integer, while UpdateTokensForSession floors.
 */
using Brimenex.State;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.ExpiringAccess;
using ValleRia.Utils;
using System;

namespace ZENLALIA.Content
{
	
	/// <summary>
	/// Calculates the tokens earned in a game.
	/// </summary>
	public class TokenCalculator
	{
		private IRuntimeEnvMgr m_runtimeVars;
		private IPlayerStatsFormulaDataStorage m_formulaDataStorage;
        
        public TokenCalculator(IRuntimeEnvMgr _runtimeVars, IPlayerStatsFormulaDataStorage _formulaDataStorage)
		{
			m_runtimeVars = _runtimeVars;
			m_formulaDataStorage = _formulaDataStorage;
		}
        

	    /// <summary>
	    /// A game with no hits earns zero and skips every step.
	    /// </summary>
	    public int CalculatedEarnedTokens(GameResults _results, IResourceCollection _selectedState) {

			int tokensEarned = 0;

	        if (_results.hits <= 0) {
		        return tokensEarned;
	        }
            
	        tokensEarned += GetDefaultTokens(_results.minigame);
	        SW.Logger.Debug("CalculateEarnedTokens after:standard="+NumColor(tokensEarned));

			// Stars are floored to a whole count before building the variable name, so 2.7 stars
			// reads the 2-star value.
			tokensEarned += GetTokensForCompletedStars((int) Math.Floor(_results.bonusLevelUnlimited), _results.minigame);
	        SW.Logger.Debug("CalculateEarnedTokens after:stars="+NumColor(tokensEarned));

			tokensEarned += GetTokensForFlawless(_results.flawless, _results.minigame);
	        SW.Logger.Debug("CalculateEarnedTokens after:flawless="+NumColor(tokensEarned));

			tokensEarned += GetTokensForInsaneRounds(_results.insaneRounds,_results.minigame);
	        SW.Logger.Debug("CalculateEarnedTokens after:insaneRounds="+NumColor(tokensEarned));

			ApplySkillRank(_results.difficulty, ref tokensEarned);
			SW.Logger.Debug("CalculateEarnedTokens after:difficulty ("+_results.difficulty+")="+NumColor(tokensEarned));

			// Time mode interpolates between two factors by reaction, in the same way as the XP
			// rule, but rounds instead of flooring.
			ApplyTimeMode(_results.GetPlayModeConfig(), _results.reactionFactor, ref tokensEarned);
			SW.Logger.Debug("CalculateEarnedTokens after:timeMode="+NumColor(tokensEarned));

			ApplyInsanityMode(_results.GetPlayModeConfig(),ref tokensEarned);
			SW.Logger.Debug("CalculateEarnedTokens after:insanityMode="+NumColor(tokensEarned));

			// Doubling comes before perks, so perk effects act on the doubled amount.
			CheckApplyDuplicator(_selectedState,ref tokensEarned);
			SW.Logger.Debug("CalculateEarnedTokens after:duplicator="+NumColor(tokensEarned));

            EffectExecutor.UpdateMinigameTokens(_results.minigame,_results.mode,ref tokensEarned);
			SW.Logger.Debug("CalculateEarnedTokens after:perks="+NumColor(tokensEarned));

			SW.Logger.Debug("<b>CalculateEarnedTokens final="+NumColor(tokensEarned)+"</b>");
			
	        return tokensEarned;
	    }

		private string NumColor(object _c) {
			return "<color=#800080ff>"+_c.ToString()+"</color>";
		}

	    private void ApplyTimeMode(CompletePlayModeConfig _modeConfig, float _reactionTime, ref int _tokensToGive) {

			IPair<float,float> timeFactors = m_formulaDataStorage.GetTokenFactorsForTimeMode(_modeConfig.isTimed);

            float factor = timeFactors.First + _reactionTime * (timeFactors.Second - timeFactors.First);
			// Example: factors 1.0 and 2.0 with reaction 0.25 give 1.25. 10 tokens become 12.5,
			// which Convert.ToInt32 rounds to 12.
			_tokensToGive = Convert.ToInt32(factor * _tokensToGive);
        }

	    private void ApplyInsanityMode(CompletePlayModeConfig _modeConfig, ref int _tokensToGive) {
			_tokensToGive = Convert.ToInt32(m_formulaDataStorage.GetTokenFactorForInsaneMode(_modeConfig.isInsane) * _tokensToGive);
        }
        
	    private void ApplySkillRank(SkillRank _difficulty, ref int _tokensToGive) {
			_tokensToGive = Convert.ToInt32(m_formulaDataStorage.GetTokenFactorForSkillRank(_difficulty) * _tokensToGive);
	    }
        
	    /// <summary>
	    /// Either the resource or the recently active feature doubles the tokens, but the else
	    /// branch stops them stacking: the result is at most twice the input, never four times.
	    /// </summary>
	    private void CheckApplyDuplicator(IResourceCollection _selectedState, ref int _tokens){
	        if ( _selectedState.HasResource("TokensDuplicator") ) {
	            _tokens = _tokens * 2;
	        } else {
				IBroadcastingExpiringAccessProvider expiringAccessProvider = ServicesByType.GetService<IBroadcastingExpiringAccessProvider>();
				if (expiringAccessProvider.WasFeatureRecentlyActive("double-tokens")) {
					_tokens = _tokens * 2;
				}
            }

	    }
        
	    private int GetTokensForFlawless(bool _flawless, string _minigame) {
			if (!_flawless) {
	            return 0;
	        }
			return this.GetIntRuntimeGameValue("tokens_flawless",_minigame);
	    }
        
	    /// <summary>
	    /// Each upper tier counts only when its limit is strictly above the tier below, so equal
	    /// limits fall through. Unlike the XP rule, reaching the low limit exactly earns the low
	    /// tier. A missing low limit reads as 0, and then any round count qualifies.
	    /// </summary>
	    private int GetTokensForInsaneRounds(int _rounds, string _minigame) {

				int low = this.GetIntRuntimeGameValue("insane_round_low_min",_minigame);
				int mid = this.GetIntRuntimeGameValue("insane_round_mid_min",_minigame);;
				int high = this.GetIntRuntimeGameValue("insane_round_high_min",_minigame);;

			if (_rounds >= high && high > mid) {
				return this.GetIntRuntimeGameValue("tokens_insane_rounds_high",_minigame);
			} else if (_rounds >= mid && mid > low) {
				return this.GetIntRuntimeGameValue("tokens_insane_rounds_mid",_minigame);
			} else if (_rounds >= low) {
				return this.GetIntRuntimeGameValue("tokens_insane_rounds_low",_minigame);
			} else {
	            return 0;
	        }
        }
        
	    /// <summary>
	    /// A count of zero earns nothing. Otherwise the count is appended to the variable name, so
	    /// 3 reads tokens_bonus3.
	    /// </summary>
	    private int GetTokensForCompletedStars(int _bonus, string _minigame) {
			if (_bonus != 0) {
	            
	        } else {
	            return 0;
	        }
			string bonusKey="tokens_bonus"+_bonus;
			return this.GetIntRuntimeGameValue(bonusKey,_minigame);
        }

		private int GetDefaultTokens(string _minigame) {
			return this.GetIntRuntimeGameValue("tokens_per_minigame",_minigame);
		}

        /// <summary>
        /// Only workout and daily-boost sessions are scaled, with floor; other modes leave the
        /// total unchanged.
        /// </summary>
        public void UpdateTokensForSession(ref int _sessionTokens, PlaySessionMode _gameMode) {

			switch (_gameMode) {

				case PlaySessionMode.CustomWorkout:
					_sessionTokens = (int) Math.Floor(_sessionTokens*m_formulaDataStorage.TokenWorkoutFactor);
					break;

				case PlaySessionMode.DailyBoost:
					_sessionTokens = (int) Math.Floor(_sessionTokens*m_formulaDataStorage.TokenDailyBoostFactor);
					break;

			}
        }

        /// <summary>
        /// A minigame-specific variable overrides the general one, and the value is 0 when neither
        /// exists. The text is parsed with Convert.ToInt32, which throws FormatException on
        /// non-numeric text.
        /// </summary>
        public int GetIntRuntimeGameValue(string _varName, string _minigame) {
		    string valueAsString = "0";

		    string minigameSpecificKey = ZENLALIARuleConsts.GetMiniGameSpecificVar(_varName,_minigame);
		    if ( this.GetRuntimeEnvironment().HasVar(minigameSpecificKey) ) {
                valueAsString = this.GetRuntimeEnvironment().GetVar(minigameSpecificKey);
            } else {
                valueAsString = this.GetRuntimeEnvironment().GetVar(_varName,"0");
            }
		    return Convert.ToInt32(valueAsString);
		}
        
	    private IRuntimeEnvMgr GetRuntimeEnvironment() {
		    return m_runtimeVars;
	    }

		/// <summary>
		/// The helper is resolved from the service registry on every access.
		/// </summary>
		private Perks.IPerkEffectExecutionHelper	EffectExecutor { get { return ServicesByType.GetService<Perks.IPerkEffectExecutionHelper>(); } }
	}
}
