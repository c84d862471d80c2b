/*
 * Decorates another campaign activation factory and suppresses offer activations for offers that
 * expired too recently. Only ActivateOffer actions are checked, against the offer manager's past
 * offers, by measuring the gap from the last access time to each matching offer's expiration.
 */
using ZENLALIA.Flow;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.CampaignActivation;
using ValleRia.Core;
using ValleRia.Logging;
using ValleRia.Offers;
using System;

namespace ZENLALIA.PromoCampaigns {
    public class FilterOutExpiredCampaignActivationFactory : IPromoCampaignActivationFactory {
        /* MEMBERS */
        private IPromoCampaignActivationFactory m_internalFactory;
        /// <summary>
        /// The window after an offer's expiration during which it may not be reactivated. The
        /// one-argument constructor sets it to TimeSpan.MaxValue, so any past offer with the same
        /// id blocks reactivation.
        /// </summary>
        private TimeSpan m_recencyDuration;
        /* FACTORY */
        public FilterOutExpiredCampaignActivationFactory(IPromoCampaignActivationFactory _internalFactory)
            : this(_internalFactory, TimeSpan.MaxValue) {
            //nop
        }
        public FilterOutExpiredCampaignActivationFactory(IPromoCampaignActivationFactory _internalFactory, TimeSpan _recencyDuration) {
            m_internalFactory = _internalFactory;
            m_recencyDuration = _recencyDuration;
        }
        /* PUBLIC */
        public IAction GetPromoAction(string _decisionPoint) {
            IAction offerAction = m_internalFactory.GetPromoAction(_decisionPoint);
            if (NullAction.ActionIsNull(offerAction)) return offerAction;
            if (OfferExpiredRecently(offerAction))
                return new NullAction();
            return offerAction;
        }
        /* INTERNAL */
        private bool OfferExpiredRecently(IAction _action) {
            ActivateOffer activateOffer = _action as ActivateOffer;
            // Actions of any other type are never filtered.
            if (activateOffer == null)
                return false;
            foreach (Offer offer in OfferMgr.PastOffers) {
                if (offer.OfferID == activateOffer.OfferID) {
                    // With a 48-hour window, an offer that expired 30 hours before the last access
                    // gives 30 < 48 and is blocked, while one that expired 60 hours before passes.
                    // A negative gap also counts as recent.
                    bool hasExpiredTooRecently = (LastAccess - offer.ExpirationDate) < m_recencyDuration;
                    if (hasExpiredTooRecently) {
                        Logger.Info("Offer " + offer + " has expired recently. (" + offer.ExpirationDate + ") We will not activate it again for " + m_recencyDuration);
                        return true;
                    }
                }
            }
            return false;
        }
        private IOfferMgr OfferMgr {
            get {
                return ServicesByType.GetService<IOfferMgr>();
            }
        }
        private DateTime LastAccess {
            get {
                return SW.LastAccessProvider.LastAccessUTC;
            }
        }
    }
}
