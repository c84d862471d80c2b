/*
 * Display filter that maps each effect ID to one fixed notification type. It ignores the perk ID
 * and keeps no use counts, and unknown effects get None.
 */
using System.Collections.Generic;
using ValleRia.Logging;

namespace ZENLALIA.Perks.Display
{
	public class StandardPerkDisplayFilter : IPerkDisplayFilter
	{
		
		private IDictionary<string, NotificationType> m_notificationTypeByEffect; //Maps effectId to NotificationType.
		
		
		public StandardPerkDisplayFilter()
		{
			m_notificationTypeByEffect = new Dictionary<string, NotificationType>();
		}
		
		public void AddEffects(NotificationType _type, params string[] _effects)
		{
			foreach(string id in _effects)
			{
				// Dictionary.Add throws if the same effect ID is registered twice, even under the
				// same type.
				m_notificationTypeByEffect.Add(id, _type);
			}			
		}
		
		public NotificationType DisplayTypeForPerkEffect(string _perkID, string _effectID)
		{									
			NotificationType type;						
 			if(!m_notificationTypeByEffect.TryGetValue(_effectID, out type))
 			{
 				Logger.Debug("No notification type found for perk: " + _effectID + ".Defaulting to NotificationType.None");
 				return NotificationType.None;
 			}
 			return type;			
		}
		
		
	}
}
