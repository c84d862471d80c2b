/*
 * Maps an offer's original item id to the shop action that shows the matching upsell or offer
 * panel, passing the referrer through; unknown ids give a NullAction.
 */
using ZENLALIA.Flow;
using ValleRia.Actions;
using ValleRia.Offers;

namespace ZENLALIA.PromoCampaigns {
    public class OfferPromoDisplayFactory : IOfferPromoDisplayFactory {
        public IAction GetDisplayPromo(Offer _offer, string _referrer = null) {
            // Matching is on OriginalItemID using exact, case-sensitive strings.
            switch (_offer.OriginalItemID) {
                case "FreePass":
                    // The FreePass and RelaxedMode panels open with a fixed focus: energy and
                    // purchase with video trial, respectively.
                    return ShopActionFactory.CreateShowEternalHeartUpsellPanel(EternalHeartUpsellPanel.UpsellFocus.Energy, null, _referrer, null, null);
                case "RelaxedMode":
                    return ShopActionFactory.CreateShowRelaxedUpsellPanel(RelaxedUpsellPanel.UpsellFocus.PurchaseWithVideoTrial, null, null, null, null, _referrer, null);
                case "EnergyGenerator":
                    return ShopActionFactory.CreateShowEnergyGeneratorUpsellPanel(null, _referrer, null);
                case "MonthlyPass":
                    return ShopActionFactory.CreateShowMonthlyPassUpsellPanel(null, _referrer, null);
                case "EnergyExtension":
                    return ShopActionFactory.CreateShowEnergyExpansionUpsellPanel(null, _referrer, null);
                case "StarterPack":
                    return ShopActionFactory.CreateShowStarterPackOfferPanel(null, _referrer, null);
                case "Stats":
                    return ShopActionFactory.CreateShowStatsUpsellPanel(null, _referrer, null, null);
            }
            // A null result lets the broadcasting decorator return it without dispatching a shown
            // event.
            return new NullAction();
        }
    }
}
