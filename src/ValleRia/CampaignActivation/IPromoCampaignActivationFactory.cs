using ValleRia.Actions;

namespace ValleRia.CampaignActivation
{
    /// <summary>
    /// Gives the action that activates the promo campaign due at a decision point.
    /// </summary>
    public interface IPromoCampaignActivationFactory
    {
        IAction GetPromoAction(string _decisionPoint);
    }
}
