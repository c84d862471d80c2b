using System;
using System.Collections.Generic;
using ValleRia.LocalNotifications;

namespace ZENLALIA{

	/// <summary>
	/// Provides a unique integer id for every local notification
	/// </summary>
	public class LocalNotificationIdProvider : ILocalNotificationIdProvider {

		private IDictionary<string, int> m_idMap = new Dictionary<string, int>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ZENLALIA.LocalNotificationIdProvider"/> class.
		/// </summary>
		public LocalNotificationIdProvider () {
			
			// Ids run 0 to 9 with no gaps; a new entry must take an unused value or the reverse
			// lookup becomes ambiguous.
			m_idMap["EnergyFullyRestored"] = 0;
			m_idMap["DailyBoostAvailable"] = 1;
			m_idMap["Beta1SurveyReminder1"] = 2;
			m_idMap["Beta1SurveyReminder2"] = 3;
			m_idMap["ComeBackReminderD1"] = 4;
			m_idMap["ComeBackReminderD7"] = 5;
			m_idMap["ComeBackReminderD14"] = 6;
			m_idMap["ComeBackReminderD30"] = 7;
			m_idMap["EnergyGeneratorExpiring"] = 8;
			m_idMap["MonthlyPassExpiring"] = 9;
			
		}

		public int NotificationIDToIntegerID(string _notificationID){
			if ( m_idMap.ContainsKey(_notificationID) ){
				return m_idMap[_notificationID];
			}
			// Unknown names give -1, which no mapped notification uses.
			return -1;
		}

		public string IntegerIDToNotificationID(int _id){
			// Linear scan of ten entries; the first match wins, and null means the id is
			// unmapped.
			foreach (KeyValuePair<string, int> kvp in m_idMap){
				if ( kvp.Value.Equals(_id) ){
					return kvp.Key;
				}		
			}
			return null;
		}		
	}
}
