/*
 * Decorates another event promo display factory so that each non-null display action it returns is
 * followed, in one sequential composite action, by dispatching a PromoEventShownAutomatically
 * event from this dispatcher to its listeners.
 */
using ValleRia.Actions;
using ValleRia.Events;
using ValleRia.PromoCampaigns;

namespace ZENLALIA.PromoCampaigns {
    /// <summary>
    /// Will emit a PromoEventShownAutomatically event after displaying an event
    /// </summary>
    public class BroadcastingPromoDisplayFactoryDecorator : EventDispatcher, IEventPromoDisplayFactory {
        /* INSTANCE MEM */
        private IEventPromoDisplayFactory m_internalFactory;
        /* FACTORY */
        public BroadcastingPromoDisplayFactoryDecorator(IEventPromoDisplayFactory _internalFactory) {
            m_internalFactory = _internalFactory;
        }
        /* PUBLIC */
        public IAction GetDisplayPromo(PromoEvent _event, bool _force, string _referrer = null) {
            IAction internalPromo = m_internalFactory.GetDisplayPromo(_event, _force, _referrer);
            // A null result passes through unchanged, so no event is dispatched for a promo that
            // will not be shown.
            if (NullAction.ActionIsNull(internalPromo)) return internalPromo;
            return new SequencialCompositeAction(
                internalPromo,
                StandardActionFactory.CreateDispatchEvent(new PromoEventShownAutomatically(_event), this));
        }
    }
}
