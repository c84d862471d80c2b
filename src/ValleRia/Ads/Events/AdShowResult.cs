/*
 * Ad event reporting whether a show on a network-placement config succeeded, with an optional
 * reward ID and the local time the event was created.
 */
using System;

namespace ValleRia.Ads.Events
{
	public class AdShowResult : AbstractAdEvent
	{
		// members
		private string m_rewardID;
		private bool m_successful;
		private DateTime m_time;

		// Constructor
		public AdShowResult( NetworkConfigForPlacement _config, bool _success, string _rewardID = null ) : base( EVENT_ID, _config )
		{
			m_successful = _success;
			m_rewardID = _rewardID;
			// Time is taken from the local clock when this object is built.
			m_time = DateTime.Now;
		}

		/// <summary>
		/// Short form for a plain success with no reward ID.
		/// </summary>
		public AdShowResult( NetworkConfigForPlacement _config ) : this ( _config, true, null ) {}

		// Accessors
		public bool Success
		{
			get { return m_successful; }
		}

		public string RewardID
		{
			get { return m_rewardID; }
		}

		public DateTime Time
		{
			get { return m_time; }
		}

		public override string ToString ()
		{
			return string.Format ("[AdShowResult: Success={0}, Time={1} Config={2}", Success, Time, Config);
		}

		// constants
		public const string EVENT_ID = "AdShowResult";
	}
}
