/*
 * Builds the user's offer lists by matching every resource with the "offer" trait against
 * expiration entries held in the user's "__UserData__" resource. It then filters them by expiry
 * and by whether the user already owns the offer's original item. Expiry is measured against the
 * last-access time from a shared provider, not the local clock. The lists and the offer contexts
 * are rebuilt on every property read, so lookups such as best offer per item or original-item
 * resolution see current state but repeat the full scan. Activation only sends an
 * "execute_transaction" command.
 */
using System;
using System.Collections.Generic;

using ValleRia.Offers;
using ValleRia.Utils.Date;
using ValleRia.Logging;

using Brimenex.Core;
using Brimenex.State;

namespace Brimenex.Offers
{
    public class StandardOfferMgr : IOfferMgr, IOfferProvider
    {
        //
        // MEMBERS
        //
        public StandardOfferMgr() {}

        //
        // PROPERTIES
        //
		public IList<Offer> ActiveOffers { get { return GetOffers(true, false, false); } }
		/// <summary>
		/// Past offers include those whose original item the user owns, while ActiveOffers drops
		/// them, so an active offer on an owned item shows up only in ActiveAndPastOffers.
		/// </summary>
		public IList<Offer> PastOffers { get { return GetOffers(false, true, true); } }
		public IList<Offer> ActiveAndPastOffers { get { return GetOffers(true, true, true); } }
		
		
		//
		// METHODS
		//
        // Collects only those offers specified by the flags
        private IList<Offer> GetOffers(bool _includeActive, bool _includeInactive, bool _includeOwned)
        {
            List<Offer> allOffers = new List<Offer>();

            // With no user data resource, every list is empty, so no offer is active or known.
            UserResourceSnip userData = Luminus.Instance.UserStateMgr.GetResource("__UserData__");
            if(userData == null){ return allOffers; }
            
            // An offer counts as stored only if these keys contain "<offerID>_exp" (see
            // GetExpDateID), so offers the user never received are skipped even though their
            // resources exist.
            IEnumerable<string> storedOfferIDs = userData.GetUserDataKeys();
            foreach(KeyValuePair<string, OfferContext> idContextPair in AllOfferContexts)
            {
                string offerID = idContextPair.Key;

                // Skip offer if it's not stored in the user's data.
                if(!IsStoredOffer(offerID, storedOfferIDs)){ continue; }

                int expTimestamp;
                try {
                    // A missing or non-int value throws here and falls back to 0, the Unix epoch,
                    // so the offer is treated as expired whenever last access is later than that.
                    expTimestamp = (int)userData.GetUserData(GetExpDateID(offerID));
                }
                catch(System.Exception exception)
                {
                    expTimestamp = 0;
                    Logger.Error("Cannot parse expiration timestamp for offer:" + offerID + ", error=" + exception);
                }
                
                DateTime expDate = DateUtils.dateFromUNIXTimestampUTC(expTimestamp);
                // Expired means strictly before last access: with both at the same instant the
                // offer is still active, and one second earlier it is past.
                bool hasExpired = HasOfferExpired(expDate);

                // Skip all inactive offers
                if(hasExpired && !_includeInactive){ continue; }
                // Skip all active offers
                if(!hasExpired && !_includeActive){ continue; }

                OfferContext offerContext = idContextPair.Value;
                // Null contexts are dropped only after the expiry filters, so they never reach
                // CreateOffer.
                if (offerContext == null) { continue;  }
                // Skip if original item owned
                if(Luminus.Instance.UserHasResource(offerContext.OriginalItemID) && !_includeOwned){ continue; }
                
                // The date passed on is the converted UTC date, so Offer carries the same value
                // used for the expiry test.
                allOffers.Add(CreateOffer(offerID, offerContext, expDate));
            }
            
            return allOffers;
        }

        // Here "item" is the Luminus-item as it's defined in the server's `items` table
        public Offer GetBestOfferForItem(string _originalItemID)
        {
            // Picks among ActiveOffers only, so an item the user already owns gets no offer;
            // ItemHasActiveOffer relies on the null returned when nothing matches.
            return OfferUtils.GetBestDeal(_originalItemID, ActiveOffers);
        }
        
        public bool ItemHasActiveOffer(string _originalItemID)
        {
            return GetBestOfferForItem(_originalItemID) != null;
        }
        
		/// <summary>
		/// Compares against OfferID, which is the offer resource name used as the dictionary key.
		/// </summary>
		public bool IsOfferActive(string _offerItemID)
		{
			foreach(Offer offer in ActiveOffers)
			{
				if(offer.OfferID == _offerItemID){ return true; }
			}
			return false;
		}

		public Offer GetOfferInfo(string _offerItemID)
		{
			foreach(Offer offer in ActiveAndPastOffers)
			{
				if(offer.OfferID == _offerItemID){ return offer; }
			}
			return null;
		}

		/// <summary>
		/// Resolves a purchasable resource to its original item first, so asking with either the
		/// discounted item or the original item yields the same best offer.
		/// </summary>
		public Offer GetOffer(string _purchasableResourceID)
        {
            return GetBestOfferForItem(GetOriginalItemID(_purchasableResourceID));
        }
        
        public string GetOriginalItemID(string _purchasableResourceID)
        {
            // Returns the first offer whose associated item matches, so if several offers share an
            // associated item, the dictionary's enumeration order decides which original is
            // returned.
            foreach(KeyValuePair<string, OfferContext> idContextPair in AllOfferContexts)
            {
                OfferContext offerContext = idContextPair.Value;
                if(offerContext == null){ continue; }

                if(offerContext.AssociatedItemID == _purchasableResourceID)
                { return offerContext.OriginalItemID; }
            }
            
            // If not found, then _purchasableResourceID is equal to its original itemID
            return _purchasableResourceID;
        }
        
        public bool ActivateOffer(string _offerResourceID)
        {
            Brimenex.Commands.BasicCommand activateOfferCmd = new Brimenex.Commands.BasicCommand(
                "execute_transaction",
                new Brimenex.Commands.TransactionParams(
                    "activate_user_offer",
                    new List<string> { _offerResourceID },
                    new Dictionary<string, string>()
                )
            );
            
            Luminus.Instance.ExecuteCommand(activateOfferCmd);

            // Reports success as soon as the command is handed to ExecuteCommand; the server's
            // outcome is not checked here.
            return true;
        }
        
        private bool IsStoredOffer(string _offerResourceID)
        {
            foreach(Offer offer in ActiveOffers)
            {
                if(offer.OfferID == _offerResourceID){ return true; }
            }
            return false;
        }
        
        private bool IsStoredOffer(string _offerResourceID, IEnumerable<string> _activeOfferIDs)
        {
            foreach(string activeOfferID in _activeOfferIDs)
            {
                // Matches the stored key against the "_exp" form of the id, and scans all keys for
                // every offer, so cost grows with keys times offers.
                if(activeOfferID == GetExpDateID(_offerResourceID)){ return true; }
            }
            return false;
        }
        
        private bool HasOfferExpired(DateTime _expirationDate)
        {
            return _expirationDate < LastAccess;
        }

        private DateTime LastAccess
        {
            get { return ValleRia.Core.SW.LastAccessProvider.LastAccessUTC; }
        }
        
        private Offer CreateOffer(string _offerID, OfferContext _context, DateTime _expirationDate)
        {
            return new Offer(_offerID, _context.OriginalItemID, _context.AssociatedItemID, _context.DiscountType, _expirationDate);
        }
        
        // Returns all offers, active and inactive
        // Mapped by offerID - offerContext
        private IDictionary<string, OfferContext> AllOfferContexts
        {
            get
            {
                // Resources sharing a name overwrite one another below, and the last one read
                // wins.
                List<Brimenex.Resources.GameResource> offerResources = Luminus.Instance.ResourceMgr.GetResourcesByTrait("offer");
                Dictionary<string, OfferContext> offerContexts = new Dictionary<string, OfferContext>();
                
                foreach(Brimenex.Resources.GameResource offerResource in offerResources)
                {
                    offerContexts[offerResource.Name] = GetOfferContextFromResource(offerResource);
                }
                
                return offerContexts;
            }
        }
        
        private OfferContext GetOfferContextFromResource(Brimenex.Resources.GameResource _resource)
        {
            return _resource.GetContext<OfferContext>("offer");
        }
        
        // Returns userData ID from offer resource ID
        private string GetExpDateID(string _resourceID)
        {
            // For example, an offer named "summer_sale" reads its expiration timestamp from
            // "summer_sale_exp".
            return string.Format("{0}_exp", _resourceID);
        }
    }
}
