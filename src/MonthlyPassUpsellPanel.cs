/*
 * Specializes the premium item upsell base for the monthly pass, supplying its setup values, text
 * lemmas and open action.
 */
using System;

using ZENLALIA.Flow;

using ValleRia.Actions;
using ValleRia.Utils;

/*
	=================
	Monthly pass upsell
	=================
*/
public class MonthlyPassUpsellPanel : AbstractPremiumItemUpsellPanel {

	public MonthlyPassUpsellPanel () { }

	//
	//	Public Iterface
	//

	public void Init(IAction _onPurchaseComplete) {
		// Init is the only caller of Setup here, handing it IAP as the purchase type and
		// _onPurchaseComplete as the completion callback.
		Setup ("MonthlyPassUpsellPanel", ShopPanel.Type.MonthlyPass, AbstractUpsellPanel.Type.MonthlyPass, "MonthlyPass", _onPurchaseComplete, AbstractUpsellPanel.PurchaseType.IAP, AbstractUpsellPanel.DescrFormat.Double);
    }

	//
	//	AbstractUpsellPanel implementation
	//

	protected override string GetTitleLemma() { return "monthlyPass_upsell_panel_title"; }

	/// <summary>
	/// The two lemmas match the Double description format chosen in Init.
	/// </summary>
	protected override IPair<string, string> GetDescriptionLemmas() { return new Pair<string, string>("monthlyPass_upsell_panel_desc_1", "monthlyPass_upsell_panel_desc_2"); }

	/// <summary>
	/// Passes OnPurchaseComplete on to the factory, with both remaining arguments null.
	/// </summary>
	public override IAction GetOpenAction() { return ShopActionFactory.CreateShowMonthlyPassUpsellPanel(OnPurchaseComplete, null, null); }
}
