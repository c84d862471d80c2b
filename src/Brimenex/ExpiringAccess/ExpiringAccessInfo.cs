/*
 * Pairs a feature ID with a duration; the offline activator applies this duration to a contained
 * item when a feature is activated without an explicit duration.
 */
using System;

namespace Brimenex.ExpiringAccess
{
	public class ExpiringAccessInfo
	{
		public ExpiringAccessInfo(string _featureID, TimeSpan _duration)
		{
			m_featureID = _featureID;
			m_duration = _duration;
		}
		
		private string m_featureID;
		public string FeatureID { get { return m_featureID; } }

		private TimeSpan m_duration;
		public TimeSpan Duration { get { return m_duration; } }

		public override string ToString ()
		{
			return string.Format ("[ExpiringContent: FeatureID={0}, Duration={1}]", FeatureID, Duration);
		}
	}
}
