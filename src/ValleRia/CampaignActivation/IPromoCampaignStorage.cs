namespace ValleRia.CampaignActivation {

/// <summary>
/// Stores campaign activation directives by decision point.
/// </summary>

public interface IPromoCampaignStorage {
	/// <summary>
	/// Check HasDirective first, then take the directive with GrabDirective.
	/// </summary>
	bool HasDirective (string _decisionPoint);
	CampaignActivationDirective GrabDirective (string _decisionPoint);
}

} // ValleRia.CampaignActivation
