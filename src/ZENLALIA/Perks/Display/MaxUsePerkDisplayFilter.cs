/*
 * Decides how a perk effect is displayed from a list of rules. Each rule ties an effect type to a
 * notification type and a per-perk use limit. The first matching rule is used, and its limit is
 * checked against a count kept per perk ID. The count rises only when the chosen type is not None,
 * and every effect of the same perk shares that count.
 */
using System;
using ValleRia.Logging;
using System.Collections.Generic;
using Logger=ValleRia.Logging.Logger;
using ListExtensions=ValleRia.Collections.ListExtensions;
using LINQ = System.Linq;

namespace ZENLALIA.Perks.Display
{
	public class MaxUsePerkDisplayFilter : IPerkDisplayFilter
	{
		/// <summary>
		/// Rules are kept in insertion order, and that order decides which rule wins when several
		/// match.
		/// </summary>
		private IList<MaxUseTuple> m_tuples;
		
		private IDictionary<string, int> m_currentUsesPerPerk; //keep track of the current uses for each perk
		public MaxUsePerkDisplayFilter()
		{
			m_tuples = new List<MaxUseTuple>();
			m_currentUsesPerPerk = new Dictionary<string, int>();
		}
		
		public void AddEffectsInfinite(NotificationType _type, params string[] _effects)
		{
			foreach(string effectID in _effects)
			{
				// Int32.MaxValue acts as a limit the per-perk count does not reach in practice.
				m_tuples.Add(new MaxUseTuple(effectID, _type, Int32.MaxValue));
			}
		}
		
		public void AddEffectsOncePerPerk(NotificationType _type, params string[] _effects)
		{
			foreach(string effectID in _effects)
			{
				m_tuples.Add(new MaxUseTuple(effectID, _type, 1));
			}			
		}

		public NotificationType DisplayTypeForPerkEffect(string _perkID, string _effectType)
		{			
			// Matching goes through SupportsEffectType, so a rule whose effect type is null
			// matches every effect.
			List<MaxUseTuple> candidates = LINQ.Enumerable.ToList(LINQ.Enumerable.Where(m_tuples, item => item.SupportsEffectType(_effectType)));			
			if(candidates.Count == 0)
			{
				Logger.Debug("No notification type found for effect: " + _effectType + ".Defaulting to NotificationType.None");
				return NotificationType.None;
			}
			
			if(candidates.Count > 1)
			{
				Logger.Error("Multiple notification types found for effect: " + _effectType + ".Will use the first one on the list: " + candidates[0]);
			}
			
			MaxUseTuple tuple = candidates[0];
			
			// The count goes up only when a notification is shown, so blocked or silenced calls do
			// not use up the limit.
			if( CheckMaxUsesOK(_perkID, tuple) )
			{
				if(tuple.NotifType != NotificationType.None)
				{
					IncreaseCurrentUses(_perkID, tuple);
				}
				return tuple.NotifType;
			}
			else
			{
				return NotificationType.None;
			}					
		}
		
		private bool CheckMaxUsesOK(string _perkID, MaxUseTuple _tuple)
		{
			int currentUses;
			if(!m_currentUsesPerPerk.TryGetValue(_perkID, out currentUses))
			{
				currentUses = 0;
			}
			
			// With no entry the count is zero, so a once-per-perk rule (limit 1) passes the first
			// time because 0 < 1. After one shown notification, 1 < 1 fails.
			return currentUses < _tuple.MaxPerkUses;
		}
		
		private void IncreaseCurrentUses(string _perkID, MaxUseTuple _tuple)
		{
			int currentUses;
			if(!m_currentUsesPerPerk.TryGetValue(_perkID, out currentUses))
			{
				currentUses = 0;
			}
			// The count is keyed only by perk ID. If a perk has already shown one effect under a
			// limit-1 rule, any later limit-1 effect of that same perk is refused.
			m_currentUsesPerPerk[_perkID] = currentUses + 1;
		}
		
		private class MaxUseTuple
		{										
			public readonly string EffectType;			
			public readonly NotificationType NotifType;
			public readonly int MaxPerkUses;
			
			public MaxUseTuple(string _effectType, NotificationType _notifType, int _max = Int32.MaxValue)
			{
				this.EffectType = _effectType;
				this.NotifType = _notifType;
				this.MaxPerkUses = _max;
			}		
			
			public bool SupportsEffectType(string _effectType)
			{
				return EffectType == _effectType || EffectType == null;
			}
			
			public override string ToString ()
			{
				return string.Format ("[MaxUseTuple Effect={0} NotificationType={1} MaxUses={2}]", EffectType, NotifType, MaxPerkUses);
			}
					
		}
	}
}
