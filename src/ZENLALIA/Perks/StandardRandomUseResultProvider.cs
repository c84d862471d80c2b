/*
 * Stores the random-use results of end-of-session perk effects for the current play session,
 * grouped by minigame, and answers later lookups for the same perk and effect type from them.
 * Effects with any other area of application are neither stored nor looked up, and they report
 * Unprocessed. HandlePlaySessionStart clears everything, so results from an earlier session are
 * gone once a new one starts.
 */
using LoggerLevel=ValleRia.Logging.LogLevel;
using Logger=ValleRia.Logging.Logger;
using ListExtensions=ValleRia.Collections.ListExtensions;
using LINQ = System.Linq;
using System.Collections.Generic;
using ZENLALIA.Perks;

namespace ZENLALIA.Perks
{

	/**
	 * Keeps information about recently applied effects to prevent the same effect from being
	 * executed more than once <i>per minigame</i>.
	 */
	public class StandardRandomUseResultProvider : IRandomUseResultProvider
	{
		
		//  Format:  { encounterID, {{perkID, AbstractPerkEffect, calcResult }, {perkID, AbstractPerkEffect, calcResult }}   }
		private IDictionary<string, IList<PerkEffectRandomUse>> m_endGameEffectsCalculatedInSession;		

		public StandardRandomUseResultProvider()
		{
			m_endGameEffectsCalculatedInSession = new Dictionary<string, IList<PerkEffectRandomUse>>();
		}

		public void HandlePlaySessionStart()
		{
			Clear();
		}
				
		public void HandleEffectRandomUseResult(string _minigame, string _perkID, AbstractPerkEffect _effect, RandomUseCalcResult _randomUseResult)
		{
			// Only end-of-session effects are stored; all others return without leaving any
			// record.
			if(_effect.AreaOfApplication != AreaOfEffectApplication.EndOfSession)
			{
				return;
			}
			
			// Makes sure a list exists for the minigame before indexing, because the dictionary
			// indexer throws on a missing key.
			CheckCreateEntry(_minigame);			
			IList<PerkEffectRandomUse> list = m_endGameEffectsCalculatedInSession[_minigame];
			PerkEffectRandomUse result = new PerkEffectRandomUse(_perkID, _effect, _randomUseResult);
			// Results are appended, so one perk and effect can collect several entries, and lookup
			// later takes the first processed one.
			list.Add(result);
			Logger.Debug("Stored random use result for '" + _minigame + "': " + result + ". Now this minigame has the following stored results: " + ListExtensions.Dump(list), null);			
		}
		
		public void HandlePerkEffectUsed(string _perkID, AbstractPerkEffect _effect)
		{
			
		}

		public void Clear()
		{
			m_endGameEffectsCalculatedInSession.Clear();			
		}


		/// <summary>
		/// Exposes the live dictionary rather than a copy, so callers see the stored state and can
		/// change it.
		/// </summary>
		public IDictionary<string, IList<PerkEffectRandomUse>> EndGameEffectsCalculatedInSession
		{
			get { return m_endGameEffectsCalculatedInSession; }
		}		

		public RandomUseCalcResult GetStoredRandomUseResult(string _minigame, string _perkID, AbstractPerkEffect _effect)
		{						
			if(_effect.AreaOfApplication != AreaOfEffectApplication.EndOfSession)
			{
				// Effects that are not end-of-session always report Unprocessed, which tells the
				// caller no stored result applies.
				return RandomUseCalcResult.Unprocessed;
			}

			RandomUseCalcResult result = GetMostSignificantResult(_minigame, _perkID, _effect.EffectType);
			Logger.Debug("----> will return: " + result, null);
			return result;
		}
		
		private void CheckCreateEntry(string _minigame)
		{
			IList<PerkEffectRandomUse> list;
			if(!m_endGameEffectsCalculatedInSession.TryGetValue(_minigame, out list))
			{
				list = new List<PerkEffectRandomUse>();
				m_endGameEffectsCalculatedInSession.Add(_minigame, list);
			}
		}
		
		private RandomUseCalcResult GetMostSignificantResult(string _minigame, string _perkID, string _effectType)
		{
			IList<PerkEffectRandomUse> list;
			if(!m_endGameEffectsCalculatedInSession.TryGetValue(_minigame, out list))
			{
				Logger.Debug("  not stored, return NotCalculated", null);
				return RandomUseCalcResult.Unprocessed; //Nothing was stored yet. Re-calculate.
			}					
			
			// Matches on both perk ID and effect type, so the same effect type coming from another
			// perk does not count.
			List<PerkEffectRandomUse> results = LINQ.Enumerable.ToList(LINQ.Enumerable.Where(list, item => item.PerkID == _perkID && item.Effect.EffectType == _effectType));
			Logger.Debug("  Stored results for " + _perkID + ":" + _effectType + " --> " + ListExtensions.Dump(results) , null);
			if(results.Count == 0)
			{
				Logger.Debug(" No effects were stored. Will return: unprocessed", null);
				return RandomUseCalcResult.Unprocessed;				
			}
			
			// For example, stored entries Unprocessed, NotAllowed, Allowed give NotAllowed, the
			// first processed one.
			return GetMostSignificantResult(results);
		}
	
		//Returns the first result that was actually processed ('allow', 'don't allow' or 'blocked'); otherwise 'unprocessed'
		private RandomUseCalcResult GetMostSignificantResult(IList<PerkEffectRandomUse> _results)
		{
			// Order matters: an earlier Allowed, NotAllowed or Blocked wins over any later entry,
			// and Unprocessed entries are skipped.
			foreach(PerkEffectRandomUse item in _results)
			{
				RandomUseCalcResult result = item.RandomUseResult;
				if( result == RandomUseCalcResult.Allowed 
				|| 	result == RandomUseCalcResult.NotAllowed
				|| 	result == RandomUseCalcResult.Blocked )
				{
					return result;
				}
			}
			
			// Reached only when every matching entry is Unprocessed.
			return RandomUseCalcResult.Unprocessed;
		}					
			
	}
}
