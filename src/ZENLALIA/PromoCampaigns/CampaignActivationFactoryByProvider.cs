/*
 * Turns the campaign directive stored for a decision point into an action, and only DDNA
 * directives can yield anything. Their response parameters name either an offer, whose activation
 * action is returned, or an event, which is not run here but has its metadata recorded in the
 * promo meta storage. The string-valued parameters are copied, event keys lose their eng_event_
 * prefix, and the result becomes a meta object. Any failure while storing is logged rather than
 * thrown.
 */
using ZENLALIA.Flow;
using ValleRia.Actions;
using ValleRia.CampaignActivation;
using ValleRia.Collections;
using ValleRia.Logging;
using System.Collections.Generic;
using System.Linq;
using ValleRia.PromoCampaigns;
using ValleRia.Application;

namespace ZENLALIA.PromoCampaigns {
    public class CampaignActivationFactoryByProvider : IPromoCampaignActivationFactory {
        /* MEMBERS */
        private IPromoCampaignStorage m_storage;
        /* FACTORY */
        public CampaignActivationFactoryByProvider(IPromoCampaignStorage _storage) {
            m_storage = _storage;
        }
        /* PUBLIC */
        public IAction GetPromoAction(string _decisionPoint) {
            CampaignActivationDirective directive = m_storage.GrabDirective(_decisionPoint);
            // Empty directives and every directive type other than DDNA both give a NullAction.
            if (directive is EmptyActivationDirective)
                return new NullAction();
            if (directive is DDNAActivationDirective)
                return CreateDDNAAction(directive as DDNAActivationDirective);
            return new NullAction();
        }
        private IAction CreateDDNAAction(DDNAActivationDirective _directive) {
            Dictionary<string, object> allArgsObject = _directive.ResponseParams;
            object parameters;
            if (!allArgsObject.TryGetValue("parameters", out parameters))
                return new NullAction();
            Dictionary<string, object> allParamValues = parameters as Dictionary<string, object>;
            object offerID;
            // An offer id takes precedence: when eng_offer_id is present the event id is never
            // examined, and the offer action is returned whether or not it is null.
            if (allParamValues.TryGetValue("eng_offer_id", out offerID)) {
                IAction offerAction = ActionFactory.CheckCreateActivateOffer(offerID as string);
                if (!NullAction.ActionIsNull(offerAction)) {
                    // The promo type is written into the directive's own parameter dictionary
                    // before copying, so the stored meta carries it; meta is stored only when an
                    // activation action exists.
                    allParamValues["promo_type"] = PromoUtils.GetPromoTypeName(PromoType.Offer);
                    StoreMeta(offerID as string, allParamValues);
                }
                return offerAction;
            }

            object eventID;
            if (allParamValues.TryGetValue("eng_event_id", out eventID)) {
                IPromoMetaStorage storage = ServicesByType.GetService<IPromoMetaStorage>();
                // Events already listed as completed are skipped. In every case this path returns
                // a NullAction, because events are only recorded here.
                if (!storage.CompletedEventIDs.Contains(eventID as string)) {
                    allParamValues["promo_type"] = PromoUtils.GetPromoTypeName(PromoType.Event);
                    StoreMeta(eventID as string, allParamValues);
                }
            }
            return new NullAction();
        }
        private void StoreMeta(string _id, Dictionary<string, object> _allParams) {
            try {
                Dictionary<string, string> stringParams = new Dictionary<string, string>();
                foreach (string key in _allParams.Keys) {
                    // Only entries whose value is a string are kept; values of other types are
                    // dropped without notice.
                    string stringValue = _allParams[key] as string;
                    if (key != null && stringValue != null)
                        stringParams[key] = stringValue;
                }
                //Dealing with backend's token issue
                if (PromoUtils.FindPromoType(stringParams) == PromoType.Event)
                    stringParams = NormalizeEventPromoParams(stringParams);
                AbstractPromoMeta meta = PromoMetaFactory.CreateMeta(stringParams);
                IPromoMetaStorage storage = ServicesByType.GetService<IPromoMetaStorage>();
                storage.AddMeta(_id, meta);
            }
            catch(System.Exception e) {
                string dump = DictionaryExtensions.Dump(_allParams);
                Logger.Error("Error while storing offer meta: " + _id + ", " + dump + ". Error: " + e);
            }
        }
        private static Dictionary<string, string> NormalizeEventPromoParams(
            IDictionary<string, string> _params) {
            // Every occurrence of eng_event_ is removed, so eng_event_display_action becomes
            // display_action; if two keys collide after stripping, ToDictionary throws and the
            // surrounding catch logs it.
            return _params.ToDictionary(
                pair => pair.Key.Replace("eng_event_", string.Empty),
                pair => pair.Value
                );
        }
    }
}
