using ValleRia.Collections;
using ValleRia.Events;

namespace ValleRia.CampaignActivation {

/// <summary>
/// Requests campaigns for a decision point.
/// </summary>

public interface ICampaignActivationMgr : IEventDispatcher, IMgr {
	/// <summary>
	/// Asks for a campaign for the decision point, passing the user parameters along.
	/// </summary>
	void RequestCampaign (string _decisionPoint, UserParams _params);
}

} // ValleRia.CampaignActivation
