/*
 * Results of a campaign request, each tied to the decision point it answers.
 * EmptyActivationDirective carries only that decision point, and the timeout decorator sends one
 * when no answer arrives in time.
 */
namespace ValleRia.CampaignActivation
{
    public abstract class CampaignActivationDirective
    {
        private string m_decisionPoint;

        public CampaignActivationDirective(string _decisionPoint)
        {
            m_decisionPoint = _decisionPoint;
        }

        public string DecisionPoint { get { return m_decisionPoint; } }
    }

    public class EmptyActivationDirective : CampaignActivationDirective
    {
        public EmptyActivationDirective(string _decisionPoint) :
            base(_decisionPoint)
        {
        }
    }
}
