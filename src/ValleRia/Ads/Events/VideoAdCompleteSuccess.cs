using System;

namespace ValleRia.Ads.Events
{
	// This event indicates the video has completed playing, and that the player has received his reward for watching it all the way.
	public class VideoAdCompleteSuccess : AbstractAdEvent 
	{
		// members
		private String m_reward;

		// constructor
		public VideoAdCompleteSuccess( NetworkConfigForPlacement _config, String _reward = null) : base( EVENT_ID, _config )
		{
			// Reward may stay null when the ad gives no named reward. ToString then prints an
			// empty Reward.
			m_reward = _reward;
		}

		// accessors
		public String Reward
		{
			get { return m_reward; }
		}

		public override String ToString ()
		{
			return String.Format ("[VideoAdCompleteSuccess: Network={0} Placement={1} Reward={2}]", Network, Placement, Reward );
		}

		// constants
		public const String EVENT_ID = "VideoAdCompleteSuccess";
	}
}
