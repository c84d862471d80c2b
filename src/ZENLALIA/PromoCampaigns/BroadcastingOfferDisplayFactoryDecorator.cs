/*
 * Decorates another offer display factory so that each non-null display action it returns is
 * followed, in one sequential composite action, by dispatching an OfferShownAutomatically event
 * from this dispatcher to its listeners.
 */
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.Offers;
using ValleRia.PromoCampaigns;

namespace ZENLALIA.PromoCampaigns {
    /// <summary>
    /// Will emit a OfferShownAutomatically event after displaying an offer
    /// </summary>
    public class BroadcastingOfferDisplayFactoryDecorator : EventDispatcher, IOfferPromoDisplayFactory {
        /* INSTANCE MEM */
        private IOfferPromoDisplayFactory m_internalFactory;
        /* FACTORY */
        public BroadcastingOfferDisplayFactoryDecorator(IOfferPromoDisplayFactory _internalFactory) {
            m_internalFactory = _internalFactory;
        }
        /* PUBLIC */
        public IAction GetDisplayPromo(Offer _offer, string _referrer = null) {
            IAction internalPromo = m_internalFactory.GetDisplayPromo(_offer, _referrer);
            // A null result passes through unchanged, so no event is dispatched for an offer that
            // will not be shown.
            if (NullAction.ActionIsNull(internalPromo)) return internalPromo;
            return new SequencialCompositeAction(
                internalPromo,
                StandardActionFactory.CreateDispatchEvent(new OfferShownAutomatically(_offer), this));
        }
    }
}
