/*
 * A single shared object that drives promotional campaigns and decides which offers and promo
 * events get shown. The constructor registers the object with the campaign activation manager, so
 * that service must be resolvable when the class is first used. The flow runs in this order:
 * `RequestCampaignAt` asks for a campaign at a decision point, the activation result comes back
 * through `notify`, and `CheckActivateCampaignAt` runs the promo action for that point. Offer and
 * event display follow the same chain: take the highest-priority item, pass it through a display
 * filter, then build a display action. Every service is looked up again on each use rather than
 * stored.
 */
using System.Collections.Generic;
using System.Linq;
using ValleRia;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Actions;
using ValleRia.CampaignActivation;
using ValleRia.PromoCampaigns;
using ValleRia.Offers;
using ValleRia.ExpiringAccess;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Transactions;

using ZENLALIA.Flow;
using Application = ValleRia.Application;

namespace ZENLALIA.PromoCampaigns
{
	public class ZENLALIAPromoCampaigns : IPromoCampaignStorage, IEventReceiver
	{
		/// <summary>
		/// Built during type initialisation, so the listener registration in the constructor
		/// happens before any caller can use `Instance`.
		/// </summary>
		private static ZENLALIAPromoCampaigns instance = new ZENLALIAPromoCampaigns();
		public static ZENLALIAPromoCampaigns Instance { get { return instance; } }
		
		private ZENLALIAPromoCampaigns ()
		{
			ActivationMgr.AddListener (this);
		}

		public void RequestOfferCampaigns ()
		{
			RequestCampaignAt("offerCampaigns");
		}

		public void RequestEventCampaigns ()
		{
			RequestCampaignAt("eventCampaigns");
		}

		public void RequestCampaignAt (string _decisionPoint)
		{
			// If we don't have a connection, don't request campaign activation
			ActionFactory.CreateSilentConnectionBasedAction(new DelegateAction( () => {
				// Each request sends fresh user parameters; the result is delivered later as a
				// "CampaignActivationResult" event to `notify`.
				ActivationMgr.RequestCampaign(_decisionPoint, new DDNAUserParams());
			}), new Print( "No connection detected. Will not request campaign activation for " + _decisionPoint, LogLevel.Warning )).Execute();
		}
		
		public void CheckActivateCampaignAt (string _decisionPoint)
		{
			IAction promoAction = CampaignFactory.GetPromoAction(_decisionPoint);
			
			if (!NullAction.ActionIsNull(promoAction)) {
				// The listener is attached before `Execute`, so a transaction that completes
				// during `Execute` still reaches it. Only results matching the
				// "activate_user_offer" rule are handled.
				EventReceiver<TransactionComplete>.ListenOnce(Luminus.Instance, delegate(TransactionComplete ev) {
					if (ev != null && ev.MatchesTransactionRule("activate_user_offer")) {
						HandleOfferTransactionResults(ev.Results);
					}
				});
				promoAction.Execute();
			}
		}
		
		/// <summary>
		/// Defers the check until execution. If storage holds no directive for the point, a
		/// `NullAction` is returned, so callers can always call `Execute` on the result.
		/// </summary>
		public IAction GetCheckActivateCampaignAt (string _decisionPoint)
		{
			if (HasDirective(_decisionPoint)) {
				return new DelegateAction<string>(CheckActivateCampaignAt, _decisionPoint);
			}
			
			return new NullAction();
		}

		public void ShowFirstActiveOffer()
		{
			GetCheckShowFirstActiveOffer().Execute();
		}
		
		/// <summary>
		/// Any of three gates yields a `NullAction`: there is no offer, the filter rejects the
		/// offer, or the factory returns a null action.
		/// </summary>
		public IAction GetCheckShowFirstActiveOffer()
		{
			Offer offer = GetMostSignificantOffer();

			if (offer == null) {
				return new NullAction();
			}

			if (!CanShowOffer(offer)) {
				return new NullAction();
			}

			IAction action = OfferDisplayFactory.GetDisplayPromo(offer, "offer");
			if (NullAction.ActionIsNull (action)) {
				return action;
			} else {
				// Wrapped so the display runs only while a Luminus connection exists; without one,
				// the `NullAction` alternative runs and nothing is shown.
				return ActionFactory.CreateSilentLumConnectionBasedAction( action, new NullAction () );
			}
		}
		
		/// <summary>
		/// Follows the same gating as the offer path, but the display action is returned without
		/// the connection check.
		/// </summary>
		public IAction GetCheckShowFirstPromoEvent()
		{
			PromoEvent promoEvent = GetMostSignificantEvent ();
			
			if (promoEvent == null) {
				return new NullAction();
			}

			if (!CanShowEvent(promoEvent)) {
				return new NullAction();
			}
			
			return EventDisplayFactory.GetDisplayPromo (promoEvent, false, "promo_event");
		}
		
		public void ActivateOfferNow (string _offerID)
		{
			OfferMgr.ActivateOffer(_offerID);
		}
		
		public Offer GetMostSignificantOffer ()
		{
			return PriorityOfferProvider.FirstOffer;
		}
		
		public PromoEvent GetMostSignificantEvent ()
		{
			return PriorityEventProvider.FirstEvent;
		}
		
		public IList<Offer> GetActiveOffers ()
		{
			return PriorityOfferProvider.ActiveOffersByPriority;
		}

		public IList<ExpiringPromoEvent> GetExpiringPromoEvents ()
		{
			// Collects entries in a fixed order: activated promo events from meta storage first,
			// then feature IDs active in the expiring-access provider. Entries the factory cannot
			// build come back null and are skipped.
			List<ExpiringPromoEvent> events = new List<ExpiringPromoEvent> ();
			
			ExpiringPromoFactory promoFactory = new ExpiringPromoFactory ();
			
			// get the already activated promo event resources.
			foreach (PromoEvent ev in PromoMetaStorage.ActiveEvents) {
				ExpiringPromoEvent eevent = promoFactory.CreateEvent (ev);
				if (eevent != null) {
					events.Add (eevent);
				}
			}

			IExpiringAccessProvider accessProvider = Application.ServicesByType.GetService<IExpiringAccessProvider> ();
			
			foreach (string featID in accessProvider.ActiveFeatureIDs) {
				ExpiringPromoEvent eevent = promoFactory.CreateEvent (featID);
				if (eevent != null) {
					events.Add (eevent);
				}
			}
			
			return events;
		}

		public IList<AbstractPromotionalItem> GetPromoItemsToDisplay ()
		{
			// The identity lambdas only upcast each element. With 2 active offers and 1 expiring
			// event, the result holds 3 items, with the offers at indexes 0 and 1 in priority
			// order.
			List< AbstractPromotionalItem > items = GetActiveOffers ().ToList ().ConvertAll<AbstractPromotionalItem> ((item) => {
				return item;
			} );
			
			items.AddRange (GetExpiringPromoEvents ().ToList ().ConvertAll<AbstractPromotionalItem> ((item) => {
				return item;
			} ));
			
			return items;
		}
		
		/// <summary>
		/// Forwards to whichever `IPromoCampaignStorage` is registered as a service, not to this
		/// object's own state.
		/// </summary>
		public bool HasDirective (string _decisionPoint)
		{
			return CampaignStorage.HasDirective(_decisionPoint);
		}
		
		public CampaignActivationDirective GrabDirective (string _decisionPoint)
		{
			return CampaignStorage.GrabDirective(_decisionPoint);
		}
		
		public bool CanShowOffer (Offer _offer)
		{
			// The filter is fetched by service ID rather than by type. `_offer` must be non-null,
			// because its `OfferID` is read for the log line.
			IOfferDisplayFilter offerFilter = OfferPanelDisplayFilter;
			Logger.Info(offerFilter + " will now check to see if we should show the offer: " + _offer.OfferID);
			return offerFilter.ShoulDisplayOffer (_offer);
		}

		public bool CanShowEvent (PromoEvent _event)
		{
			IEventPromoDisplayFilter offerFilter = EventDisplayFilter;
			Logger.Info(offerFilter + " will now check to see if we should show the promo event: " + _event);
			return offerFilter.ShoulDisplayPromoEvent (_event);
		}
		
		private void HandleActivationResults(CampaignActivationResultEvent _event)
		{
			Logger.Debug ("<color=#ff0000>CampaignActivationResultEvent=" + _event + "</color>");
			// Re-enters the activation check with the decision point carried by the result, which
			// completes the round trip started by `RequestCampaignAt`.
			CheckActivateCampaignAt (_event.Result.DecisionPoint);
		}

		private void HandleOfferTransactionResults(TransactionResults _event)
		{
			Logger.Debug("<color=#ff0000>Offer activation transaction success=" + _event.Success + "</color>");
		}
		
		/// <summary>
		/// These getters query the service registry on every read, so a service registered or
		/// replaced later takes effect at the next call.
		/// </summary>
		private ICampaignActivationMgr ActivationMgr { get { return Application.ServicesByType.GetService<ICampaignActivationMgr> (); } }
		private IPromoCampaignStorage CampaignStorage { get { return Application.ServicesByType.GetService<IPromoCampaignStorage> (); } }
		private IPromoCampaignActivationFactory CampaignFactory { get { return Application.ServicesByType.GetService<IPromoCampaignActivationFactory> (); } }
		private IOfferMgr OfferMgr { get { return Application.ServicesByType.GetService<IOfferMgr> (); } }
		private IOfferPriorityProvider PriorityOfferProvider { get { return Application.ServicesByType.GetService<IOfferPriorityProvider> (); } }
		private IPromoEventPriorityProvider PriorityEventProvider { get { return Application.ServicesByType.GetService<IPromoEventPriorityProvider> (); } }
		private IPromoMetaStorage PromoMetaStorage { get { return Application.ServicesByType.GetService<IPromoMetaStorage> (); } }
		
		/// <summary>
		/// Looked up by ID, which selects one named display factory among those registered.
		/// </summary>
		private IOfferPromoDisplayFactory OfferDisplayFactory { get { return Application.ServicesByID.GetService<IOfferPromoDisplayFactory> ("broadcasting_promo_display_factory"); } }
		private IEventPromoDisplayFactory EventDisplayFactory { get { return Application.ServicesByType.GetService<IEventPromoDisplayFactory> (); } }
		private IOfferDisplayFilter OfferPanelDisplayFilter { get { return Application.ServicesByID.GetService<IOfferDisplayFilter> ("offer_panel_display_filter"); } }
		private IEventPromoDisplayFilter EventDisplayFilter { get { return Application.ServicesByType.GetService<IEventPromoDisplayFilter> (); } }

		public static string GetPromoMainResourceID (PromoEvent _promo)
		{
			// The main resource is the first argument of the button-1 handler, so
			// `Meta.OnButton1PressedArguments` must hold at least one element or the indexer
			// throws.
			return _promo.Meta.OnButton1PressedArguments [0];
		}
		
		public static bool PromoMainResourceExists (PromoEvent _promo)
		{
			return Luminus.Instance.ResourceExists (GetPromoMainResourceID (_promo));
		}
		
		public static bool IsResourceAlreadyActive (PromoEvent _promo)
		{
			// Returns true only if every step succeeds: the ID maps to a friendly resource, the
			// user owns it, it has an expiring-access context, and the provider reports the
			// feature active under the resource name.
			FriendlyGameResource resource = FriendlyGameResource.GetFriendlyOrNull (GetPromoMainResourceID (_promo));
			if (resource == null || !Luminus.Instance.UserHasResource (resource.Name)) {
				return false;
			}
			
			ExpiringAccessContext expAccess = resource.GetContext<ExpiringAccessContext> (ContextConsts.kTraitExpiringAccess);
			
			if (expAccess == null) {
				return false;
			} else {
				IExpiringAccessProvider provider = Application.ServicesByType.GetService<IExpiringAccessProvider> ();
				return provider.IsFeatureActive (resource.Name);
			}
		}

		#region IEventReceiver implementation
		public void notify (ValleRia.Events.Event _event)
		{
			// Events are told apart by their type string; any other type is ignored.
			if (_event.type == "CampaignActivationResult") {
				HandleActivationResults(_event as CampaignActivationResultEvent);
			}
		}
		#endregion
	}
}
