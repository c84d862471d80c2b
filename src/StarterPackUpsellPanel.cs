/*
 * Sets up the starter pack upsell as a panel bought by IAP for the "StarterPack" resource with a
 * single description. The overrides supply its title and description lemmas and the action that
 * reopens it with the same completion callback.
 */
using ValleRia.Actions;
using ZENLALIA.Flow;

public class StarterPackUpsellPanel : AbstractUpsellPanel {

	public void Init( IAction _onPurchaseComplete) {
		// Call inherited initialization
		Setup("StarterPackOfferPanel",
			  	ShopPanel.Type.StarterPackOffer,
				AbstractUpsellPanel.Type.StarterPack,
				"StarterPack",
				_onPurchaseComplete,
				AbstractUpsellPanel.PurchaseType.IAP,
				AbstractUpsellPanel.DescrFormat.Single);
		
	}
	
	protected override string GetTitleLemma() {
		return "starter_pack_upsell_panel_title";
	}

	protected override string GetSingleDescriptionLemma() {
		return "starter_pack_upsell_panel_desc";
	}

	public override IAction GetOpenAction() {
		return ShopActionFactory.CreateShowStarterPackOfferPanel(OnPurchaseComplete, null, null);
	}
}
