/*
 * Creates ExpiringPromoEvent objects, each pairing a promo event with an expiry time and a
 * translated display name, either from an existing promo event or from a resource id. The resource
 * path builds a synthetic event whose button1 argument is the resource name, matching how the
 * other path reads the resource id back out of the meta. Expiry comes from the resource's
 * expiring-access context. Only double tokens and free energy promos are supported, and anything
 * else gives null.
 */
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Resources;
using ValleRia.PromoCampaigns;
using System;
using System.Collections.Generic;

namespace ZENLALIA.PromoCampaigns {
    public class ExpiringPromoFactory {
        public const string TRAIT_DOUBLE_TOKENS = "double-tokens";
        public const string TRAIT_FREE_ENERGY = "free-energy";
        /* PUBLIC */
        public ExpiringPromoEvent CreateEvent(PromoEvent _promo) {
            switch (_promo.DisplayActionType) {
                case "double_tokens":
                case "free_energy":
                    // Both supported types take their expiry from the resource named by the first
                    // button1 argument.
                    return new ExpiringPromoEvent(_promo, GetExpiration(_promo.Meta), GetDisplayName(_promo.DisplayActionType));
                default:
                    return null;
            }
        }
        private string GetDisplayName(string _type) {
            // For example, free_energy looks up the key promo_event_name_free_energy.
            return TextManager.Translate("promo_event_name_" + _type);
        }
        public ExpiringPromoEvent CreateEvent(string _promoResourceID) {
            FriendlyGameResource resource = GetResource(_promoResourceID);
            if (resource == null) {
                return null;
            }
            ExpiringAccessContext expirationContext = GetExpirationContext(resource);
            // Traits are scanned in order, and the first double-tokens or free-energy trait
            // decides the type; a resource with neither gives null.
            foreach (ResourceTrait trait in resource.AllTraits) {
                if (trait.Name == TRAIT_DOUBLE_TOKENS) {
                    return CreateEvent(resource, "double_tokens");
                }
                if (trait.Name == TRAIT_FREE_ENERGY) {
                    return CreateEvent(resource, "free_energy");
                }
            }
            return null;
        }
        private ExpiringPromoEvent CreateEvent(FriendlyGameResource _resource, string _displayAction) {
            // The synthetic meta carries the display action, the promo type as the lowercased
            // PromoType.Event name, and the resource name as button1 argument, which GetResourceID
            // later reads back.
            return new ExpiringPromoEvent(new PromoEvent(
                _resource.Name,
                PromoMetaFactory.CreateMeta(
                    new Dictionary<string, string> {
                        {"display_action", _displayAction},
                        {"promo_type", PromoType.Event.ToString().ToLowerInvariant() },
                        {"button1_args", _resource.Name }
                    }) as PromoEventMeta),
                GetExpiration(_resource),
                GetDisplayName(_displayAction));
        }
        private DateTime GetExpiration(PromoEventMeta _meta) {
            FriendlyGameResource resource = GetResource(GetResourceID(_meta));
            return GetExpiration(resource);
        }
        private ExpiringAccessContext GetExpirationContext(FriendlyGameResource _resource) {
            if (!_resource.HasTrait(ContextConsts.kTraitExpiringAccess)) {
                return null;
            }
            ExpiringAccessContext context = _resource.GetContext<ExpiringAccessContext>(ContextConsts.kTraitExpiringAccess);
            return context;
        }
        private DateTime GetExpiration(FriendlyGameResource _resource) {
            // A missing resource, or one without the expiring-access trait, is treated as never
            // expiring, using DateTime.MaxValue.
            if (_resource == null) {
                return DateTime.MaxValue;
            }
            ExpiringAccessContext expirationContext = GetExpirationContext(_resource);
            if (expirationContext == null) {
                return DateTime.MaxValue;
            }
            return GetExpiration(expirationContext);
        }
        private DateTime GetExpiration(ExpiringAccessContext _context) {
            DateTime expiration = new DateTime();
            // A fixed expiration date wins over a duration, and a duration counts from now in UTC,
            // so a two-hour duration gives UtcNow plus two hours. With neither set, the default
            // DateTime value is returned.
            if (_context.ExpirationDate != default(DateTime)) {
                expiration = _context.ExpirationDate;
            }
            else if (_context.Duration != default(TimeSpan)) {
                expiration = DateTime.UtcNow + _context.Duration;
            }
            return expiration;
        }
        private string GetResourceID(PromoEventMeta _meta) {
            return _meta.OnButton1PressedArguments[0];
        }
        private FriendlyGameResource GetResource(string _id) {
            // Returns null when Luminus has no resource with this id, which callers treat as no
            // event or no expiry.
            GameResource coreResource = Luminus.Instance.GetResource(_id);
            if (coreResource == null) {
                return null;
            }
            return new FriendlyGameResource(coreResource);
        }
    }
}
