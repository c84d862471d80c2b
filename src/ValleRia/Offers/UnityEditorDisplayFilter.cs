/*
 * An offer display filter that turns down every offer. ShoulDisplayOffer logs its decision through
 * Logger.Info, naming itself through ToString, and returns false whatever offer it is given.
 */
using ValleRia.Logging;
using ValleRia.Utils;
namespace ValleRia.Offers
{
    public class UnityEditorDisplayFilter : IOfferDisplayFilter
    {
        public UnityEditorDisplayFilter() {}

#region IOfferDisplayFilter

        public bool ShoulDisplayOffer(Offer _offer)
        {
            bool displayOffer =  false;
            Logger.Info("Applying " + this + ". Will this allow the offer to be displayed: " + displayOffer);
            return( displayOffer );
        }

        #endregion
        #region Object Overrides

        public override string ToString()
        {
            return string.Format("[UnityEditorDisplayFilter]");
        }

        #endregion
    }
}
