/*
 * Carries a rewarded ad's outcome under the ID "RewardedAdResult": a success flag and the related
 * game resource, which is null when that resource was not found.
 */
using Brimenex.Resources;
using ValleRia.Events;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// The rewarded ad result event.
	/// </summary>
	public class RewardedAdResultEvent : Event
	{ 
		public const string EVENT_ID = "RewardedAdResult";
		
		private bool m_success;
		private GameResource m_resource;

		public RewardedAdResultEvent(bool _success, GameResource _resource) : base(EVENT_ID)
		{
			m_success = _success;
			m_resource = _resource;
		}

		public bool Success
		{
			get
			{
				return m_success;
			}
		}

		public GameResource Resource
		{
			get
			{
				return m_resource;
			}
		}
	}
}
